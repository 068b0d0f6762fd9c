// plain stand-in for the On.* hook events that the game's hook loader makes: calling one of the
// game's hooked methods runs the hooks added to its event, each handed the next as orig
using System;
using UnityEngine;

namespace On;

internal static class Hooks
{
    // the last hook added runs first, the game's own body last; that body does nothing in the
    // stand-in, as the game is not rebuilt
    internal static T Chain<T>(Delegate hooks, T body, Func<Delegate, T, T> wrap)
    {
        foreach (Delegate hook in hooks?.GetInvocationList() ?? new Delegate[0])
        {
            body = wrap(hook, body);
        }
        return body;
    }
}

public static class RainWorld
{
    public delegate void orig_OnModsInit(global::RainWorld self);
    public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
    public static event hook_OnModsInit OnModsInit;

    internal static void Run(global::RainWorld self) => Hooks.Chain<orig_OnModsInit>(OnModsInit, s => { }, (h, next) => s => ((hook_OnModsInit)h)(next, s))(self);
}

public static class PlayerGraphics
{
    public delegate void orig_DrawSprites(global::PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
    public delegate void hook_DrawSprites(orig_DrawSprites orig, global::PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
    public static event hook_DrawSprites DrawSprites;

    internal static void Run(global::PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => Hooks.Chain<orig_DrawSprites>(DrawSprites, (s, l, r, t, c) => { }, (h, next) => (s, l, r, t, c) => ((hook_DrawSprites)h)(next, s, l, r, t, c))(self, sLeaser, rCam, timeStacker, camPos);
}

public static class Creature
{
    public delegate void orig_HypothermiaUpdate(global::Creature self);
    public delegate void hook_HypothermiaUpdate(orig_HypothermiaUpdate orig, global::Creature self);
    public static event hook_HypothermiaUpdate HypothermiaUpdate;

    internal static void Run(global::Creature self) => Hooks.Chain<orig_HypothermiaUpdate>(HypothermiaUpdate, s => { }, (h, next) => s => ((hook_HypothermiaUpdate)h)(next, s))(self);
}
