/*
 * Holds one value or one exception, settled once, and builds chains of new promises that follow
 * it. Handlers queue in a list while pending and run in order when Settle fires, or at once if the
 * promise is already settled, so a chain built late still runs. Each Then, Catch, ThenAll and
 * ThenRace makes a next promise and, through Chain, settles it from this one's outcome. A
 * rejection passes down the chain, and an exception thrown by the work rejects next instead of
 * escaping.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Promises
{
	/// <summary>
	/// A promise of a value: resolved with the value or rejected with an exception, once; handlers
	/// run then, or at once when it is already settled.
	/// </summary>
	public class Promise<PromisedT> : IPromise<PromisedT>, IPendingPromise<PromisedT>, IPromiseInfo
	{
		/// <summary>
		/// Static in a generic class, so each PromisedT has its own counter and Ids repeat across
		/// different PromisedT.
		/// </summary>
		private static int nextId;

		private readonly List<Action> handlers = new List<Action>();
		private PromisedT value;
		private Exception rejection;

		public int Id { get; private set; }
		public string Name { get; private set; }
		public PromiseState CurState { get; private set; }

		public Promise()
		{
			Id = ++nextId;
			CurState = PromiseState.Pending;
		}

		public static IPromise<PromisedT> Resolved(PromisedT value)
		{
			Promise<PromisedT> promise = new Promise<PromisedT>();
			promise.Resolve(value);
			return promise;
		}

		public static IPromise<PromisedT> Rejected(Exception ex)
		{
			Promise<PromisedT> promise = new Promise<PromisedT>();
			promise.Reject(ex);
			return promise;
		}

		public void Resolve(PromisedT resolvedValue)
		{
			Settle(PromiseState.Resolved, resolvedValue, null);
		}

		public void Reject(Exception ex)
		{
			Settle(PromiseState.Rejected, default(PromisedT), ex);
		}

		private void Settle(PromiseState state, PromisedT resolvedValue, Exception ex)
		{
			// A second Resolve or Reject throws, whatever the first one was.
			if (CurState != PromiseState.Pending)
			{
				throw new InvalidOperationException("Promise " + Id + " is already " + CurState);
			}
			CurState = state;
			value = resolvedValue;
			rejection = ex;
			foreach (Action handler in handlers)
			{
				handler();
			}
			// Cleared after the run, as a settled promise runs later handlers at once and never
			// needs these again.
			handlers.Clear();
		}

		/// <summary>
		/// Calls one of the two when the promise is settled.
		/// </summary>
		private void WhenSettled(Action<PromisedT> onResolved, Action<Exception> onRejected)
		{
			Action handler = () =>
			{
				// The state is read when the handler runs, after Settle has stored value and
				// rejection, not when it is queued.
				if (CurState == PromiseState.Resolved) onResolved(value); else onRejected(rejection);
			};
			if (CurState == PromiseState.Pending) handlers.Add(handler); else handler();
		}

		/// <summary>
		/// A promise settled by work on this one's value: resolve(value, next) settles it on a
		/// resolve; a rejection, or what the work throws, rejects it (after onRejected, if given).
		/// </summary>
		private TNext Chain<TNext>(TNext next, IRejectable rejectable, Action<PromisedT> resolve, Action<Exception> onRejected)
		{
			WhenSettled(v =>
			{
				// Run returns the exception instead of throwing it, so a failing step turns into a
				// rejection of the next promise.
				Exception thrown = Promise.Run(() => resolve(v));
				if (thrown != null) rejectable.Reject(thrown);
			}, ex =>
			{
				// onRejected only observes; the rejection still passes on to next after it.
				if (onRejected != null) onRejected(ex);
				rejectable.Reject(ex);
			});
			return next;
		}

		public IPromise<PromisedT> WithName(string name)
		{
			Name = name;
			return this;
		}

		public void Done(Action<PromisedT> onResolved, Action<Exception> onRejected)
		{
			WhenSettled(onResolved, onRejected);
		}

		public void Done(Action<PromisedT> onResolved)
		{
			WhenSettled(onResolved, ex => { });
		}

		public void Done()
		{
			WhenSettled(v => { }, ex => { });
		}

		public IPromise<PromisedT> Catch(Action<Exception> onRejected)
		{
			Promise<PromisedT> next = new Promise<PromisedT>();
			// A resolve passes the same value through; a handled rejection resolves next with
			// default(PromisedT), null or zero.
			WhenSettled(next.Resolve, ex =>
			{
				Exception thrown = Promise.Run(() => onRejected(ex));
				if (thrown == null) next.Resolve(default(PromisedT)); else next.Reject(thrown);
			});
			return next;
		}

		public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved)
		{
			return Then(onResolved, null);
		}

		public IPromise Then(Func<PromisedT, IPromise> onResolved)
		{
			return Then(onResolved, null);
		}

		public IPromise<PromisedT> Then(Action<PromisedT> onResolved)
		{
			return Then(onResolved, null);
		}

		public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Action<Exception> onRejected)
		{
			Promise<ConvertedT> next = new Promise<ConvertedT>();
			// next follows the promise onResolved returns: its value or exception settles next.
			return Chain(next, next, v => onResolved(v).Done(next.Resolve, next.Reject), onRejected);
		}

		public IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected)
		{
			Promise next = new Promise();
			// IPromise has no Done, so Then and Catch carry the inner outcome over.
			return Chain(next, next, v => onResolved(v).Then(next.Resolve).Catch(next.Reject), onRejected);
		}

		public IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected)
		{
			Promise<PromisedT> next = new Promise<PromisedT>();
			return Chain(next, next, v =>
			{
				onResolved(v);
				next.Resolve(v);
			}, onRejected);
		}

		public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform)
		{
			Promise<ConvertedT> next = new Promise<ConvertedT>();
			// The transformed value resolves next; an exception from transform rejects it through
			// Chain.
			return Chain(next, next, v => next.Resolve(transform(v)), null);
		}

		[Obsolete("Use Then instead")]
		public IPromise<ConvertedT> Transform<ConvertedT>(Func<PromisedT, ConvertedT> transform)
		{
			return Then(transform);
		}

		public IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain)
		{
			Promise<IEnumerable<ConvertedT>> next = new Promise<IEnumerable<ConvertedT>>();
			return Chain(next, next, v =>
			{
				List<IPromise<ConvertedT>> promises = chain(v).ToList();
				// Results go by position in the list, not by finish order: with three promises
				// finishing second, first, third, results still holds them as 0, 1, 2, and next
				// resolves when remaining reaches 0 on the third finish.
				ConvertedT[] results = new ConvertedT[promises.Count];
				int remaining = promises.Count;
				// An empty list resolves at once with an empty array, as no callback would ever
				// count down.
				if (remaining == 0) next.Resolve(results);
				for (int i = 0; i < promises.Count; i++)
				{
					// A copy per iteration, so each callback writes its own slot; the loop
					// variable i is shared by all the closures.
					int index = i;
					promises[i].Done(result =>
					{
						results[index] = result;
						if (--remaining == 0) next.Resolve(results);
					}, ex =>
					{
						// Only the first rejection settles next; later ones find it no longer
						// pending.
						if (next.CurState == PromiseState.Pending) next.Reject(ex);
					});
				}
			}, null);
		}

		public IPromise ThenAll(Func<PromisedT, IEnumerable<IPromise>> chain)
		{
			Promise next = new Promise();
			return Chain(next, next, v =>
			{
				List<IPromise> promises = chain(v).ToList();
				int remaining = promises.Count;
				if (remaining == 0) next.Resolve();
				foreach (IPromise promise in promises)
				{
					promise.Then(() =>
					{
						if (--remaining == 0) next.Resolve();
					}).Catch(ex =>
					{
						if (next.CurState == PromiseState.Pending) next.Reject(ex);
					});
				}
			}, null);
		}

		public IPromise<ConvertedT> ThenRace<ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain)
		{
			Promise<ConvertedT> next = new Promise<ConvertedT>();
			return Chain(next, next, v =>
			{
				foreach (IPromise<ConvertedT> promise in chain(v))
				{
					promise.Done(result =>
					{
						// Whichever promise settles first decides next; the rest are ignored.
						if (next.CurState == PromiseState.Pending) next.Resolve(result);
					}, ex =>
					{
						if (next.CurState == PromiseState.Pending) next.Reject(ex);
					});
				}
			}, null);
		}

		public IPromise ThenRace(Func<PromisedT, IEnumerable<IPromise>> chain)
		{
			Promise next = new Promise();
			return Chain(next, next, v =>
			{
				foreach (IPromise promise in chain(v))
				{
					promise.Then(() =>
					{
						if (next.CurState == PromiseState.Pending) next.Resolve();
					}).Catch(ex =>
					{
						if (next.CurState == PromiseState.Pending) next.Reject(ex);
					});
				}
			}, null);
		}
	}
}
