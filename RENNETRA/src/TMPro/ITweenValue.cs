namespace TMPro
{
    /// <summary>
    /// Internal ITweenValue object base class.
    /// </summary>
    interface ITweenValue
    {
        /// <summary>
        /// This function's job is to call the setter from the ITweenValue source.
        /// </summary>
        /// <param name="floatPercentage"></param>
        void TweenValue(float floatPercentage);

        /// <summary>
        /// Whether tweening is run on Time.scale or Time.unscaledTime.
        /// </summary>
        bool ignoreTimeScale { get; }

        /// <summary>
        /// How long the tween will be played.
        /// </summary>
        float duration { get; }

        /// <summary>
        /// This function is used to check whether the runner has a missing variable.
        /// </summary>
        /// <returns></returns>
        bool ValidTarget();
    }
}
