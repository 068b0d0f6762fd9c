/*
 * Hooks Rain World through BepInEx to change the Saint slugcat in two ways: it swaps any "HeadB"
 * head sprite for the matching "HeadC" one after each draw, and it scales Saint's hypothermia by a
 * configurable multiplier. OnEnable registers three hooks. Init builds PluginOptions once and
 * registers it, and only a successful setup turns on the multiplier path. CheckSnowMult runs
 * ModdedHypothermiaUpdate first and then the original update, putting back the three hypothermia
 * fields afterwards so the modded values win. If the options fail to load, or the multiplier is
 * exactly 1, the original update runs unchanged.
 */
using System;
using BepInEx;
using RWCustom;
using UnityEngine;
using System.Security.Permissions;
using System.Security;
using MoreSlugcats;
using Menu.Remix.MixedUI;
using Debug = UnityEngine.Debug;
using BepInEx.Logging;

#pragma warning disable CS0618 // Type or member is obsolete

namespace HairlessSaint;

/// <summary>
/// The ID string here must match the one passed to MachineConnector.SetRegisteredOI in Init.
/// </summary>
[BepInPlugin("peldetec.hairlesssaint", "Hairless Saint", "1.3.2")]
public sealed class Plugin : BaseUnityPlugin
{
    /// <summary>
    /// Parallel to headReplace: entry i here is replaced by entry i there, so both arrays must keep
    /// the same length and order.
    /// </summary>
    string[] headSearch =
    {
            "HeadB0", "HeadB1", "HeadB2", "HeadB3", "HeadB4", "HeadB5", "HeadB6", "HeadB7", "HeadB8",
            "HeadB9", "HeadB10", "HeadB11", "HeadB12", "HeadB13", "HeadB14", "HeadB15", "HeadB16", "HeadB17"
        };

    string[] headReplace =
    {
            "HeadC0", "HeadC1", "HeadC2", "HeadC3", "HeadC4", "HeadC5", "HeadC6", "HeadC7", "HeadC8",
            "HeadC9", "HeadC10", "HeadC11", "HeadC12", "HeadC13", "HeadC14", "HeadC15", "HeadC16", "HeadC17"
        };


    //'runs once' var
    bool init = false;

    //config initialization
    private PluginOptions Options;
    /// <summary>
    /// Stays false until the options are built, so CheckSnowMult never reads Options while it is
    /// null.
    /// </summary>
    private bool configWorking;

    public void OnEnable()
    {
        On.RainWorld.OnModsInit += this.Init;

        On.PlayerGraphics.DrawSprites += DrawSprites;

        On.Creature.HypothermiaUpdate += this.CheckSnowMult;

    }
    void Init(On.RainWorld.orig_OnModsInit orig, RainWorld self)
    {
        // Calls the game's own mod initialisation before registering the options.
        orig(self);

        if (!init)
        {
            init = true;
            //find config interface
            try
            {
                this.Options = new PluginOptions(this, base.Logger);
                MachineConnector.SetRegisteredOI("peldetec.hairlesssaint", Options);

                this.configWorking = true;
            }
            catch (Exception err)
            {
                base.Logger.LogError(err);
                configWorking = false;
            }
        }

    }

    private void DrawSprites(On.PlayerGraphics.orig_DrawSprites orig, PlayerGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
    {
        orig(self, sLeaser, rCam, timeStacker, camPos);

        // Read after the original draw so the swap overrides the element the game chose this
        // frame.
        FSprite headSprite = sLeaser.sprites[3];

        if (headSprite != null)
        {
            if (headSprite.element != null)
            {
                var element = headSprite.element;
                string elementName = element.name;
                int headIndex = Array.IndexOf(this.headSearch, elementName);
                if (headIndex >= 0)
                {
                    // The replacement is looked up in the atlas of the current element, so the
                    // "HeadC" sprites must be in that same atlas; for example "HeadB4" gives index
                    // 4, which maps to "HeadC4".
                    element.atlas._elementsByName.TryGetValue(this.headReplace[headIndex], out var atlasElement);
                    sLeaser.sprites[3].element = atlasElement;
                }
            }
        }
    }

    private void CheckSnowMult(On.Creature.orig_HypothermiaUpdate orig, Creature self)
    {
        // A multiplier of 1 skips the modded path and runs only the original.
        if (configWorking && Options.freezeMult.Value != 1f)
        {
            if (self is Player && (self as Player).playerState.slugcatCharacter == MoreSlugcatsEnums.SlugcatStatsName.Saint)
            {
                // The order matters: the modded update runs first, its results are saved, the
                // original runs for its other effects, and then the saved values are written back
                // over whatever the original set.
                this.ModdedHypothermiaUpdate(self, Options.freezeMult.Value);
                float mementoHypo = self.Hypothermia;
                float mementoExpo = self.HypothermiaExposure;
                int mementoCounter = self.HypothermiaStunDelayCounter;
                orig(self);
                self.Hypothermia = mementoHypo;
                self.HypothermiaExposure = mementoExpo;
                self.HypothermiaStunDelayCounter = mementoCounter;
            }
            else
            {
                orig(self);
            }
        }
        else
        {
            orig(self);
        }
    }



    private void ModdedHypothermiaUpdate(Creature creature, float freezeMult)
    {
        // Gain is rebuilt from zero on every tick.
        creature.HypothermiaGain = 0f;
        if (ModManager.MSC && creature.room.blizzardGraphics != null && creature.room.roomSettings.DangerType == MoreSlugcatsEnums.RoomRainDangerType.Blizzard && creature.room.world.rainCycle.CycleProgression > 0f)
        {
            foreach (IProvideWarmth heatSource in creature.room.blizzardHeatSources)
            {
                float distance = Vector2.Distance(creature.firstChunk.pos, heatSource.Position());
                if (creature.abstractCreature.Hypothermia > 0.001f && heatSource.loadedRoom == creature.room && distance < heatSource.range)
                {
                    // Warmth is full at 20% of the range and fades to zero at the edge; with range
                    // 100 and distance 60, closeness is 0.5. The warming falls toward zero as
                    // exposure nears 1 and is also multiplied by freezeMult.
                    float closeness = Mathf.InverseLerp(heatSource.range, heatSource.range * 0.2f, distance);
                    creature.abstractCreature.Hypothermia -= Mathf.Lerp(heatSource.warmth * closeness, 0f, creature.HypothermiaExposure) * freezeMult;
                    if (creature.abstractCreature.Hypothermia < 0f)
                    {
                        creature.abstractCreature.Hypothermia = 0f;
                    }
                }
            }
        }
        if (!creature.dead)
        {
            // The base gain ramps from 0 at cycle progression 0.1 up to a tenth of the default
            // heat-source warmth at progression 0.95.
            creature.HypothermiaGain = Mathf.Lerp(0f, RainWorldGame.DefaultHeatSourceWarmth * 0.1f, Mathf.InverseLerp(0.1f, 0.95f, creature.room.world.rainCycle.CycleProgression));
            if (!creature.abstractCreature.HypothermiaImmune)
            {
                // The cold grows toward BlizzardMaxColdness up to the hard end time, then adds up
                // to 50 more between one and five times that time.
                float hardEndTime = (float)creature.room.world.rainCycle.cycleLength + RainWorldGame.BlizzardHardEndTimer(creature.room.game.IsStorySession);
                creature.HypothermiaGain += Mathf.Lerp(0f, RainWorldGame.BlizzardMaxColdness, Mathf.InverseLerp(0f, hardEndTime, creature.room.world.rainCycle.timer));
                creature.HypothermiaGain += Mathf.Lerp(0f, 50f, Mathf.InverseLerp(hardEndTime, hardEndTime * 5f, creature.room.world.rainCycle.timer));
            }
            // The blizzard map is sampled in 20-unit cells. Its green channel drives both gain and
            // exposure, and its blue channel adds more gain.
            Color blizzardPixel = creature.room.blizzardGraphics.GetBlizzardPixel((int)(creature.mainBodyChunk.pos.x / 20f), (int)(creature.mainBodyChunk.pos.y / 20f));
            creature.HypothermiaGain += blizzardPixel.g / Mathf.Lerp(9100f, 5350f, Mathf.InverseLerp(0f, creature.room.world.rainCycle.cycleLength + 4300f, creature.room.world.rainCycle.timer));
            creature.HypothermiaGain += blizzardPixel.b / 8200f;
            creature.HypothermiaExposure = blizzardPixel.g;
            if (creature.Submersion >= 0.1f)
            {
                creature.HypothermiaExposure = 1f;
            }
            creature.HypothermiaGain += creature.Submersion / 7000f;
            // Gain is scaled by cycle progression; in story mode at progression 0.25,
            // InverseLerp(-0.5, 1, 0.25) = 0.5 halves it.
            creature.HypothermiaGain = Mathf.Lerp(0f, creature.HypothermiaGain, Mathf.InverseLerp(-0.5f, creature.room.game.IsStorySession ? 1f : 3.6f, creature.room.world.rainCycle.CycleProgression));
            // The factor is 1 at mass -10 or below and 0 at mass 50 or above; a mass of 20 gives
            // 0.5.
            creature.HypothermiaGain *= Mathf.InverseLerp(50f, -10f, creature.TotalMass);
        }
        else
        {
            // Dead creatures are treated as fully exposed, and their gain comes from late-cycle
            // time, water and mass only.
            creature.HypothermiaExposure = 1f;
            creature.HypothermiaGain = Mathf.Lerp(0f, 4E-05f, Mathf.InverseLerp(0.8f, 1f, creature.room.world.rainCycle.CycleProgression));
            creature.HypothermiaGain += creature.Submersion / 6000f;
            creature.HypothermiaGain += Mathf.InverseLerp(50f, -10f, creature.TotalMass) / 1000f;
        }
        // Exposure is capped at 1 after scaling; at the default of 50, an exposure of 0.03 becomes
        // 1.5 and is clipped to 1. A multiplier of 0 removes all gain.
        creature.HypothermiaGain *= freezeMult;
        creature.HypothermiaExposure *= freezeMult;
        if (creature.HypothermiaExposure > 1f)
        {
            creature.HypothermiaExposure = 1f;
        }
        // Above 1.5, gain is multiplied by 2.3; between 0.8 and 1.5 it is halved.
        if (creature.Hypothermia > 1.5f)
        {
            creature.HypothermiaGain *= 2.3f;
        }
        else if (creature.Hypothermia > 0.8f)
        {
            creature.HypothermiaGain *= 0.5f;
        }
        if (creature.abstractCreature.HypothermiaImmune)
        {
            creature.HypothermiaGain /= 80f;
        }
        // The upper clamp scales with the multiplier; at 50 it becomes 0.275 per tick.
        creature.HypothermiaGain = Mathf.Clamp(creature.HypothermiaGain, -1f, 0.0055f * freezeMult);
        creature.Hypothermia += creature.HypothermiaGain;
        if (creature.Hypothermia >= 0.8f && creature.Consious && creature.room != null && !creature.room.abstractRoom.shelter)
        {
            // The gain threshold shrinks with the square of the multiplier, with the divisor
            // floored at 0.01. At 50 it is 0.0003/2500 = 1.2e-7, and a multiplier of exactly 100
            // always passes.
            if (creature.Hypothermia >= 2f && creature.HypothermiaGain > 0f || (creature.HypothermiaGain > 0.0003f / Mathf.Max(freezeMult * freezeMult, 0.01f) || freezeMult == 100f))
            {
                if (creature.HypothermiaStunDelayCounter < 0)
                {
                    // (H/2)^8 keeps stuns near 5 ticks until H nears 2; H = 1 gives about 0.004,
                    // so about 5 ticks.
                    int stunTime = (int)Mathf.Lerp(5f, 60f, Mathf.Pow(creature.Hypothermia / 2f, 8f));
                    creature.HypothermiaStunDelayCounter = (int)UnityEngine.Random.Range(300f - creature.Hypothermia * 120f, 500f - creature.Hypothermia * 100f);
                    creature.Stun(stunTime);
                }
            }
            else
            {
                // The delay range is divided by the integer part of freezeMult/10, which has a
                // floor of 1; at 50 it becomes 40 to 100 ticks.
                creature.HypothermiaStunDelayCounter = UnityEngine.Random.Range(200 / (int)Mathf.Max(freezeMult / 10f, 1f), 500 / (int)Mathf.Max(freezeMult / 10f, 1f));
            }
        }
        // A creature dies only if it is over the threshold and has been stunned for more than 50
        // ticks; otherwise H is capped at 2 and decays by 0.1% of its value each tick.
        if (creature.Hypothermia >= 1f && creature.stun > 50 && !creature.dead)
        {
            creature.Die();
        }
        else
        {
            if (creature.Hypothermia > 2f)
            {
                creature.Hypothermia = 2f;
            }
            creature.Hypothermia = Mathf.Lerp(creature.Hypothermia, 0f, 0.001f);
            creature.HypothermiaExposure = 0f;
            if (creature.room != null && !creature.room.abstractRoom.shelter)
            {
                creature.HypothermiaStunDelayCounter--;
            }
        }
    }
}

/// <summary>
/// Holds the single hypothermia multiplier setting and builds the Remix options tab that edits it.
/// </summary>
public class PluginOptions : OptionInterface
{
    private readonly ManualLogSource Logger;
    public readonly Configurable<float> freezeMult;

    private UIelement[] UIArrPlayerOptions;

    public PluginOptions(Plugin pluginInstance, ManualLogSource logSource)
    {
        this.Logger = logSource;
        // The key is "freezeMult", the default is 50, and values are kept between 0 and 100.
        this.freezeMult = this.config.Bind<float>("freezeMult", 50.0f, new ConfigAcceptableRange<float>(0f, 100f));
    }

    /// <summary>
    /// Builds one tab holding a header, a label and an up-down control bound to freezeMult.
    /// </summary>
    public override void Initialize()
    {
        OpTab opTab = new OpTab(this, "Options");

        this.Tabs = new OpTab[]
        {
        opTab
        };


        UIArrPlayerOptions = new UIelement[]
        {
            new OpLabel(10f, 550f, "Options", true),
            new OpLabel(10f, 520f, "Hypothermia multiplier"),
            new OpUpdown(freezeMult, new Vector2(150f, 520f), 100, 1),
        };
        opTab.AddItems(UIArrPlayerOptions);

    }

}
