/*
 * Declares four option enums in the image-effects namespace, for flare style, tweak mode, HDR
 * bloom mode and blend mode.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum LensflareStyle34
    {
        Ghosting,
        Anamorphic,
        Combined,
    }
    public enum TweakMode34
    {
        Basic,
        Complex
    }
    public enum HDRBloomMode
    {
        Auto,
        On,
        Off,
    }
    public enum BloomScreenBlendMode
    {
        Screen,
        Add,
    }
}
