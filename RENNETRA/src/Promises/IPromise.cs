/*
 * Declares the promise contracts: an id and name, rejection with an exception, a handler pairing a
 * callback with a rejectable, the three states, and a typed promise that chains. Then and Catch
 * return promises so steps can be joined, while Done returns nothing and so ends a chain.
 */
using System;
using System.Collections.Generic;

namespace Promises
{
    public interface IPromiseInfo
    {
        int Id { get; }
        string Name { get; }
    }

    /*IRejectable
    * Anything that can be rejected by passing an Exception.
    */
    public interface IRejectable
    {
        void Reject(Exception ex);
    }

    /// <summary>
    /// Bundles a rejection callback with an IRejectable; being a struct, each assignment copies
    /// both references.
    /// </summary>
    public struct RejectHandler
    {
        public Action<Exception> callback;
        public IRejectable rejectable;
    }

    /*PromiseState
    * Describes the current state of a Promise.
    */
    public enum PromiseState
    {
        /// <summary>
        /// Pending is 0, so a default PromiseState reads as Pending.
        /// </summary>
        Pending,
        Rejected,
        Resolved
    }

    public interface IPromise<PromisedT>
    {
        IPromise<PromisedT> WithName(string name);

        void Done(Action<PromisedT> onResolved, Action<Exception> onRejected);
        void Done(Action<PromisedT> onResolved);
        void Done();
        IPromise<PromisedT> Catch(Action<Exception> onRejected);


        /// <summary>
        /// The overloads differ by what onResolved returns: a typed promise switches the value
        /// type, an untyped promise drops it, and an Action keeps the original PromisedT.
        /// </summary>
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved);
        IPromise Then(Func<PromisedT, IPromise> onResolved);
        IPromise<PromisedT> Then(Action<PromisedT> onResolved);

        /// <summary>
        /// These overloads also take an onRejected handler for the same step, alongside the resolve
        /// callback.
        /// </summary>
        IPromise<ConvertedT> Then<ConvertedT>(
            Func<PromisedT, IPromise<ConvertedT>> onResolved,
            Action<Exception> onRejected);
        IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected);
        IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected);

        /// <summary>
        /// The transform maps the value directly to ConvertedT, rather than to another promise.
        /// </summary>
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform);

        [Obsolete("Use Then instead")]
        IPromise<ConvertedT> Transform<ConvertedT>(Func<PromisedT, ConvertedT> transform);

#region Scatter & Gather

        /// <summary>
        /// ThenAll yields a sequence of values, one per promise that chain produces, whereas
        /// ThenRace yields a single ConvertedT.
        /// </summary>
        IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<PromisedT,
            IEnumerable<IPromise<ConvertedT>>> chain);
        IPromise ThenAll(Func<PromisedT, IEnumerable<IPromise>> chain);

        IPromise<ConvertedT> ThenRace<ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain);
        IPromise ThenRace(Func<PromisedT, IEnumerable<IPromise>> chain);
#endregion
    }
}
