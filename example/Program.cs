// does the host's part: BepInEx and Unity start the mod, the game draws and chills its
// players, the Remix menu opens the mod's options
using System;
using System.Globalization;
using HairlessSaint;
using Menu.Remix.MixedUI;
using MoreSlugcats;
using UnityEngine;

Plugin plugin = new Plugin();
plugin.OnEnable();
// OnModsInit runs whatever hooks sit on On.RainWorld.OnModsInit at that moment, so OnEnable has to
// come first.
new RainWorld().OnModsInit();

// GetRegisteredOI gives null for an id that nobody registered; the cast lets the null through, and
// Initialize then throws a NullReferenceException.
PluginOptions options = (PluginOptions)MachineConnector.GetRegisteredOI("peldetec.hairlesssaint");
options.Initialize();
if (args.Length > 0)
{
    // The invariant culture parses "1.5" the same way on every machine; text that is not a number
    // throws a FormatException.
    options.freezeMult.Value = float.Parse(args[0], CultureInfo.InvariantCulture);
}
foreach (OpTab tab in options.Tabs)
{
    Console.WriteLine("tab " + tab.name);
    foreach (UIelement item in tab.items)
    {
        // Any element that is not an OpLabel is cast to OpUpdown, so any other kind of element
        // would throw an InvalidCastException.
        Console.WriteLine(item is OpLabel label ? "  label: " + label.text : "  up/down: " + ((OpUpdown)item).config.Value);
    }
}

FAtlas atlas = new FAtlas();
foreach (string name in new[] { "HeadA5", "HeadB5", "HeadC5" })
{
    atlas._elementsByName[name] = new FAtlasElement { name = name, atlas = atlas };
}
foreach (string head in new[] { "HeadB5", "HeadA5" })
{
    RoomCamera.SpriteLeaser sLeaser = new RoomCamera.SpriteLeaser { sprites = new FSprite[4] };
    sLeaser.sprites[3] = new FSprite { element = atlas._elementsByName[head] };
    // The tests expect a HeadB name to come back as the HeadC element with the same number from
    // the sprite's atlas, so HeadB5 prints HeadC5 while HeadA5 stays as it is.
    new PlayerGraphics().DrawSprites(sLeaser, new RoomCamera(), 0f, new Vector2(0f, 0f));
    Console.WriteLine("head " + head + " drawn as " + sLeaser.sprites[3].element.name);
}

// a blizzard room halfway through the cycle, with a warm object at the edge of its range
ModManager.MSC = true;
Room room = new Room { blizzardGraphics = new BlizzardGraphics { pixel = new Color { g = 0.5f, b = 0.5f } } };
room.roomSettings.DangerType = MoreSlugcatsEnums.RoomRainDangerType.Blizzard;
room.world.rainCycle.cycleLength = 24000;
room.world.rainCycle.timer = 12000;
// The distance from the chunk at (100, 100) to (390, 100) is 290, just inside the range of 300.
// CycleProgression is 12000 / 24000 = 0.5.
room.blizzardHeatSources.Add(new HeatSource { pos = new Vector2(390f, 100f), loadedRoom = room, range = 300f, warmth = RainWorldGame.DefaultHeatSourceWarmth });
foreach (string slugcat in new[] { MoreSlugcatsEnums.SlugcatStatsName.Saint, "White" })
{
    Player player = new Player { room = room, TotalMass = 0.7f };
    player.playerState.slugcatCharacter = slugcat;
    player.firstChunk.pos = new Vector2(100f, 100f);
    for (int tick = 0; tick < 100; tick++)
    {
        player.HypothermiaUpdate();
    }
    Console.WriteLine(slugcat + ": hypothermia " + player.Hypothermia + ", stun " + player.stun + ", dead " + player.dead);
}
