namespace Promises
{
    public interface IPromiseTimer
    {
        /// <summary>
        /// Returns a promise that will be resolved after time (seconds) has passed.
        /// </summary>
        IPromise WaitFor(float seconds);

        /// <summary>
        /// Predicates receive TimeData with elapsed and delta time, so conditions can depend on
        /// time.
        /// </summary>
        IPromise WaitUntil(System.Func<TimeData, bool> predicate);
        IPromise WaitWhile(System.Func<TimeData, bool> predicate);

        void Update(float deltaTime);
    }

    public struct TimeData
    {
        public float elapsedTime;
        public float deltaTime;
    }
}
