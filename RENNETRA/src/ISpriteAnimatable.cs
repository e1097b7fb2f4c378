/*
 * Sprites that step their animation by a time value and link to neighbours as a doubly linked
 * list.
 */
using UnityEngine;

public interface ISpriteAnimatable
{
    bool StepAnim(float time);
    ISpriteAnimatable prev { get; set; }
    ISpriteAnimatable next { get; set; }
}
