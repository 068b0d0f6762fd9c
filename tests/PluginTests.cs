using Menu.Remix.MixedUI;
using MoreSlugcats;
using UnityEngine;
using Xunit;

namespace HairlessSaint.Tests;

public class PluginTests
{
    // the hooks and the registered options are static: the plug-in starts once for the class
    private static readonly PluginOptions Options;

    static PluginTests()
    {
        // OnEnable has to run before OnModsInit, because OnModsInit only runs the hooks already
        // added by then; the options lookup comes last.
        new Plugin().OnEnable();
        new RainWorld().OnModsInit();
        Options = (PluginOptions)MachineConnector.GetRegisteredOI("peldetec.hairlesssaint");
    }

    private static FSprite Draw(FSprite head)
    {
        // The head goes in slot 3 and the other slots stay null, the same layout the example
        // program uses.
        RoomCamera.SpriteLeaser sLeaser = new RoomCamera.SpriteLeaser { sprites = new FSprite[] { null, null, null, head } };
        new PlayerGraphics().DrawSprites(sLeaser, new RoomCamera(), 0f, new Vector2(0f, 0f));
        return sLeaser.sprites[3];
    }

    // a slugcat in a blizzard room halfway through the cycle
    private static Player InBlizzard(string slugcat, float hypothermia)
    {
        ModManager.MSC = true;
        Room room = new Room { blizzardGraphics = new BlizzardGraphics { pixel = new Color { g = 0.5f, b = 0.5f } } };
        room.roomSettings.DangerType = MoreSlugcatsEnums.RoomRainDangerType.Blizzard;
        room.world.rainCycle.cycleLength = 24000;
        room.world.rainCycle.timer = 12000;
        Player player = new Player { room = room, TotalMass = 0.7f, Hypothermia = hypothermia };
        player.playerState.slugcatCharacter = slugcat;
        return player;
    }

    [Fact]
    public void ModsInitRegistersTheOptionsOnce()
    {
        Assert.NotNull(Options);
        // A second OnModsInit must not register a new options object: Assert.Same checks that the
        // first one is still the registered one.
        new RainWorld().OnModsInit();
        Assert.Same(Options, MachineConnector.GetRegisteredOI("peldetec.hairlesssaint"));
    }

    [Fact]
    public void OptionsTabOffersTheMultiplier()
    {
        // Initialize builds the tabs on demand. The test expects one tab holding the label at
        // index 1 and the up/down at index 2, bound to freezeMult with its default of 50.
        Options.Initialize();
        OpTab tab = Assert.Single(Options.Tabs);
        Assert.Equal("Hypothermia multiplier", ((OpLabel)tab.items[1]).text);
        Assert.Same(Options.freezeMult, ((OpUpdown)tab.items[2]).config);
        Assert.Equal(50f, Options.freezeMult.Value);
    }

    [Fact]
    public void HairyHeadsAreDrawnHairless()
    {
        FAtlas atlas = new FAtlas();
        // HeadC0 to HeadC17 are put into the atlas, and each HeadB sprite is built on that same
        // atlas. Assert.Same then proves the swap returns the atlas's existing HeadC element of
        // the same number rather than making a new one.
        for (int i = 0; i < 18; i++)
        {
            atlas._elementsByName["HeadC" + i] = new FAtlasElement { name = "HeadC" + i, atlas = atlas };
        }
        for (int i = 0; i < 18; i++)
        {
            FSprite head = Draw(new FSprite { element = new FAtlasElement { name = "HeadB" + i, atlas = atlas } });
            Assert.Same(atlas._elementsByName["HeadC" + i], head.element);
        }
    }

    [Fact]
    public void OtherHeadsAreLeftAsTheyAre()
    {
        FAtlasElement other = new FAtlasElement { name = "HeadA3", atlas = new FAtlas() };
        Assert.Same(other, Draw(new FSprite { element = other }).element);
        // A sprite with no element and a missing sprite must both pass through without throwing.
        Assert.Null(Draw(new FSprite()).element);
        Assert.Null(Draw(null));
    }

    [Fact]
    public void OnlyTheSaintFeelsTheColdByTheMultiplier()
    {
        Player saint = InBlizzard(MoreSlugcatsEnums.SlugcatStatsName.Saint, 0f);
        Player other = InBlizzard("White", 0f);
        Player calm = InBlizzard(MoreSlugcatsEnums.SlugcatStatsName.Saint, 0f);
        saint.HypothermiaUpdate();
        other.HypothermiaUpdate();
        // freezeMult is shared across the class, so it is set back straight after the calm update.
        // With a multiplier of 1, a Saint starting from 0 is expected to stay at 0.
        float before = Options.freezeMult.Value;
        Options.freezeMult.Value = 1f;
        calm.HypothermiaUpdate();
        Options.freezeMult.Value = before;
        Assert.True(saint.Hypothermia > 0f);
        Assert.Equal(0f, other.Hypothermia);
        Assert.Equal(0f, calm.Hypothermia);
    }

    [Fact]
    public void WarmObjectNearTheSaintWarmsIt()
    {
        Player saint = InBlizzard(MoreSlugcatsEnums.SlugcatStatsName.Saint, 0.5f);
        // Both the heat source's pos and the player's chunk position default to (0, 0), so the
        // distance is 0, well inside the range of 300.
        saint.room.blizzardHeatSources.Add(new HeatSource { loadedRoom = saint.room, range = 300f, warmth = RainWorldGame.DefaultHeatSourceWarmth });
        saint.HypothermiaUpdate();
        Assert.True(saint.Hypothermia < 0.5f);
    }

    [Fact]
    public void FrozenStunnedSaintDies()
    {
        // A Hypothermia of 1.5 together with a stun of 60 is expected to kill the Saint within a
        // single update.
        Player saint = InBlizzard(MoreSlugcatsEnums.SlugcatStatsName.Saint, 1.5f);
        saint.stun = 60;
        saint.HypothermiaUpdate();
        Assert.True(saint.dead);
    }
}
