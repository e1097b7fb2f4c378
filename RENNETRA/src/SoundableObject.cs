using UnityEngine;

/// <summary>
/// Marks an object that makes sounds (the guns); the sounds themselves go through RENNETRAAudioManager.
/// </summary>
public class SoundableObject : MonoBehaviour
{
}
