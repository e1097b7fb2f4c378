namespace Promises
{
    /*IPendingPromise
    * A promise that can be resolved or rejected.
    */
    public interface IPendingPromise : IRejectable
    {
        /*Resolve
        * Resolves a promise that has no data.
        */
        void Resolve();
    }

    /// <summary>
    /// A generic variant. Both variants share Reject through IRejectable, so rejection code can
    /// handle either one.
    /// </summary>
    public interface IPendingPromise<PromisedT> : IRejectable
    {
        /*Resolve
        * Resolves a promise with data.
        */
        void Resolve(PromisedT value);
    }
}
