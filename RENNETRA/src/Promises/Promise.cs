using System;
using System.Collections.Generic;

namespace Promises
{
	/// <summary>
	/// A promise of something that has no value: it gets resolved or rejected once, and the
	/// handlers given to it run then, or at once when it is already settled.
	/// </summary>
	public interface IPromise
	{
		/// <summary>
		/// Runs onResolved after a resolve; the returned promise resolves after it, or takes on the
		/// rejection (or the exception onResolved throws).
		/// </summary>
		IPromise Then(Action onResolved);

		/// <summary>
		/// Runs onRejected after a rejection; the returned promise resolves either way once handled.
		/// </summary>
		IPromise Catch(Action<Exception> onRejected);
	}

	public class Promise : IPromise, IPendingPromise, IPromiseInfo
	{
		private static int nextId;

		private readonly List<Action> handlers = new List<Action>();
		private Exception rejection;

		public int Id { get; private set; }
		public string Name { get; private set; }
		public PromiseState CurState { get; private set; }

		public Promise()
		{
			Id = ++nextId;
			CurState = PromiseState.Pending;
		}

		public static IPromise Resolved()
		{
			Promise promise = new Promise();
			promise.Resolve();
			return promise;
		}

		public static IPromise Rejected(Exception ex)
		{
			Promise promise = new Promise();
			promise.Reject(ex);
			return promise;
		}

		public void Resolve()
		{
			Settle(PromiseState.Resolved, null);
		}

		public void Reject(Exception ex)
		{
			Settle(PromiseState.Rejected, ex);
		}

		private void Settle(PromiseState state, Exception ex)
		{
			if (CurState != PromiseState.Pending)
			{
				throw new InvalidOperationException("Promise " + Id + " is already " + CurState);
			}
			CurState = state;
			rejection = ex;
			foreach (Action handler in handlers)
			{
				handler();
			}
			handlers.Clear();
		}

		private void WhenSettled(Action handler)
		{
			if (CurState == PromiseState.Pending)
			{
				handlers.Add(handler);
			}
			else
			{
				handler();
			}
		}

		public IPromise Then(Action onResolved)
		{
			Promise next = new Promise();
			WhenSettled(() =>
			{
				if (CurState == PromiseState.Rejected)
				{
					next.Reject(rejection);
					return;
				}
				Exception thrown = Run(onResolved);
				if (thrown == null) next.Resolve(); else next.Reject(thrown);
			});
			return next;
		}

		public IPromise Catch(Action<Exception> onRejected)
		{
			Promise next = new Promise();
			WhenSettled(() =>
			{
				Exception thrown = CurState == PromiseState.Rejected ? Run(() => onRejected(rejection)) : null;
				if (thrown == null) next.Resolve(); else next.Reject(thrown);
			});
			return next;
		}

		internal static Exception Run(Action action)
		{
			try
			{
				action();
				return null;
			}
			catch (Exception ex)
			{
				return ex;
			}
		}
	}
}
