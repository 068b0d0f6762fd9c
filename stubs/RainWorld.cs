// plain stand-in for Rain World, the game that loads the mod: only the members that the mod
// calls, with fields that the host's part sets; the hooked methods run the On.* hooks
using System;
using System.Collections.Generic;
using UnityEngine;

public class RainWorld
{
    public void OnModsInit() => On.RainWorld.Run(this);
}

public class RoomCamera
{
    public class SpriteLeaser
    {
        public FSprite[] sprites;
    }
}

public class PlayerGraphics
{
    public void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => On.PlayerGraphics.Run(this, sLeaser, rCam, timeStacker, camPos);
}

// futile, the game's sprite library
public class FSprite
{
    public FAtlasElement element;
}

public class FAtlasElement
{
    public string name;
    public FAtlas atlas;
}

public class FAtlas
{
    public Dictionary<string, FAtlasElement> _elementsByName = new Dictionary<string, FAtlasElement>();
}

public class AbstractCreature
{
    public float Hypothermia;
    public bool HypothermiaImmune;
}

public class BodyChunk
{
    public Vector2 pos;
}

public class Creature
{
    public AbstractCreature abstractCreature = new AbstractCreature();
    public Room room;
    public BodyChunk firstChunk = new BodyChunk();
    public float HypothermiaGain;
    public float HypothermiaExposure;
    public int HypothermiaStunDelayCounter;
    public float Submersion;
    public float TotalMass;
    public bool dead;
    public int stun;

    // one value, kept by the abstract creature
    public float Hypothermia
    {
        get => this.abstractCreature.Hypothermia;
        set => this.abstractCreature.Hypothermia = value;
    }

    public BodyChunk mainBodyChunk => this.firstChunk;
    public bool Consious => !this.dead && this.stun < 1;

    public void Stun(int st) => this.stun = Math.Max(this.stun, st);
    /// <summary>
    /// Die only sets dead in this stub, whereas the game's Creature.Die does more than flip that
    /// flag.
    /// </summary>
    public void Die() => this.dead = true;
    public void HypothermiaUpdate() => On.Creature.Run(this);
}

public class PlayerState
{
    public string slugcatCharacter;
}

public class Player : Creature
{
    public PlayerState playerState = new PlayerState();
}

public interface IProvideWarmth
{
    Room loadedRoom { get; }
    float warmth { get; }
    float range { get; }
    Vector2 Position();
}

// one plain warm object that can be put into a room
public class HeatSource : IProvideWarmth
{
    public Vector2 pos;
    public Room loadedRoom { get; set; }
    public float warmth { get; set; }
    public float range { get; set; }
    public Vector2 Position() => this.pos;
}

public class Room
{
    public BlizzardGraphics blizzardGraphics;
    public RoomSettings roomSettings = new RoomSettings();
    public World world = new World();
    public RainWorldGame game = new RainWorldGame();
    public AbstractRoom abstractRoom = new AbstractRoom();
    public List<IProvideWarmth> blizzardHeatSources = new List<IProvideWarmth>();
}

public class RoomSettings
{
    public string DangerType;
}

public class AbstractRoom
{
    public bool shelter;
}

public class World
{
    public RainCycle rainCycle = new RainCycle();
}

public class RainCycle
{
    public int cycleLength;
    public int timer;
    public float CycleProgression => (float)this.timer / this.cycleLength;
}

// the blizzard's renderer: one colour for the whole room
public class BlizzardGraphics
{
    public Color pixel;
    public Color GetBlizzardPixel(int x, int y) => this.pixel;
}

public class RainWorldGame
{
    public const float DefaultHeatSourceWarmth = 0.004f;
    public const float BlizzardMaxColdness = 0.002f;
    public bool IsStorySession;
    public static int BlizzardHardEndTimer(bool storySession) => storySession ? 4800 : 2400;
}

public static class ModManager
{
    public static bool MSC;
}

namespace MoreSlugcats
{
    /// <summary>
    /// Saint and Blizzard are const strings here, whereas in the game they are ExtEnum instances.
    /// </summary>
    public static class MoreSlugcatsEnums
    {
        public static class SlugcatStatsName
        {
            public const string Saint = "Saint";
        }

        public static class RoomRainDangerType
        {
            public const string Blizzard = "Blizzard";
        }
    }
}

namespace RWCustom
{
    public static class Custom
    {
    }
}
