/// <summary>
/// Data holder pairing a profile with a SwitchProfile flag.
/// </summary>
public class RENNETRAProfileUpdateArgs
    {
        public RENNETRAProfile Profile { get; set; }
        public bool SwitchProfile { get; set; }
    }
