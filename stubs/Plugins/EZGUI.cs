// Stand-in for EZ GUI's sprite classes (SpriteRoot, SpriteBase, PackedSprite, CSpriteFrame,
// UVAnimation, TextureAnim; the delegates the game's ISprite* interfaces name are declared by the
// game itself, in GUIConstants.cs). A sprite is a component holding its colour, draw layer and
// animations; there is no drawing. Animations are looked up by name or index; one that the
// (absent) sprite art does not hold is made blank on demand with BlankFrameCount frames. A
// playing animation steps its frames on the engine loop at its frame rate, loops loopCycles times
// (-1 = for ever) and then stops.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSpriteFrame
{
    public CSpriteFrame() { }
}

/// <summary>An animation's frames as the sprite plays them.</summary>
public class UVAnimation
{
    public string name = "";
    public int loopCycles = 0;
    public float framerate = 15f;

    protected CSpriteFrame[] frames = new CSpriteFrame[0];

    public UVAnimation() { }
    public UVAnimation(string name, int frameCount)
    {
        this.name = name;
        frames = new CSpriteFrame[Math.Max(1, frameCount)];
        for (int i = 0; i < frames.Length; i++) frames[i] = new CSpriteFrame();
    }

    public int GetFrameCount() { return frames.Length; }
    public void SetAnim(CSpriteFrame[] anim) { frames = anim ?? new CSpriteFrame[0]; }
}

/// <summary>An animation as authored (frame paths), from which the sprite builds its UVAnimation.</summary>
public class TextureAnim
{
    public string name = "";
    public int loopCycles = 0;
    public float framerate = 15f;
    public string[] framePaths = new string[0];
    public CSpriteFrame[] spriteFrames = new CSpriteFrame[0];
}

public abstract class SpriteRoot : MonoBehaviour
{
    public enum ANCHOR_METHOD
    {
    }

    public Color color = Color.white;
    public int drawLayer;

    public virtual void SetColor(Color c) { color = c; }
    public virtual void SetDrawLayer(int layer) { drawLayer = layer; }
}

public class SpriteBase : SpriteRoot
{
    /// <summary>Frames a blank (made on demand) animation has.</summary>
    public const int BlankFrameCount = 1;

    public bool playAnimOnStart;
    public int defaultAnim;
    public UVAnimation[] animations = new UVAnimation[0];

    protected UVAnimation curAnim;
    protected int curFrame;
    protected float timeSinceLastFrame;
    protected int cyclesLeft;
    protected bool animating;

    public UVAnimation GetAnim(string name)
    {
        foreach (var a in animations) if (a != null && a.name == name) return a;
        var made = MakeAnim(name) ?? new UVAnimation(name, BlankFrameCount);
        var list = new List<UVAnimation>(animations) { made };
        animations = list.ToArray();
        return made;
    }

    // An authored animation of that name, if the sprite has one.
    protected virtual UVAnimation MakeAnim(string name) { return null; }

    public void PlayAnim(UVAnimation anim, int frame)
    {
        if (anim == null) return;
        curAnim = anim;
        curFrame = Mathf.Clamp(frame, 0, anim.GetFrameCount() - 1);
        cyclesLeft = anim.loopCycles;
        timeSinceLastFrame = 0f;
        animating = true;
    }

    public void PlayAnim(string name, int frame) { PlayAnim(GetAnim(name), frame); }
    public void PlayAnim(string name) { PlayAnim(GetAnim(name), 0); }

    public void PlayAnim(int index, int frame)
    {
        if (index < 0) return;
        while (animations.Length <= index) GetAnim("anim" + animations.Length);
        PlayAnim(animations[index], frame);
    }

    public void PlayAnim(int index) { PlayAnim(index, 0); }

    protected virtual void Start()
    {
        if (playAnimOnStart && !animating) PlayAnim(defaultAnim);
    }

    protected virtual void Update()
    {
        if (!animating || curAnim == null || curAnim.framerate <= 0f) return;
        timeSinceLastFrame += Time.deltaTime;
        float frameTime = 1f / curAnim.framerate;
        while (animating && timeSinceLastFrame >= frameTime)
        {
            timeSinceLastFrame -= frameTime;
            if (curFrame + 1 < curAnim.GetFrameCount()) { curFrame++; continue; }
            if (cyclesLeft == 0) { animating = false; break; }
            if (cyclesLeft > 0) cyclesLeft--;
            curFrame = 0;
        }
    }
}

public class PackedSprite : SpriteBase
{
    public TextureAnim[] textureAnimations = new TextureAnim[0];

    public Color Color { get { return color; } set { SetColor(value); } }

    protected override UVAnimation MakeAnim(string name)
    {
        foreach (var t in textureAnimations)
        {
            if (t == null || t.name != name) continue;
            int frames = Math.Max(t.framePaths.Length, t.spriteFrames.Length);
            var a = new UVAnimation(name, frames > 0 ? frames : BlankFrameCount) { loopCycles = t.loopCycles, framerate = t.framerate };
            if (t.spriteFrames.Length > 0) a.SetAnim(t.spriteFrames);
            return a;
        }
        return null;
    }
}
