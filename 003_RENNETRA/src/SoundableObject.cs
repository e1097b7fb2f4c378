public class SoundableObject : UnityEngine.MonoBehaviour { } // PLACEHOLDER
