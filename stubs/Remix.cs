// plain stand-in for the game's Remix options menu: it keeps what it is given and draws nothing
using System.Collections.Generic;
using Menu.Remix.MixedUI;
using UnityEngine;

public class OptionInterface
{
    public OpTab[] Tabs;
    protected ConfigHolder config = new ConfigHolder();

    public virtual void Initialize()
    {
    }
}

public class ConfigHolder
{
    /// <summary>
    /// Bind ignores the key and the range and just returns the default, whereas Remix's Bind stores
    /// the value under the key and keeps it within the range.
    /// </summary>
    public Configurable<T> Bind<T>(string key, T defaultValue, ConfigAcceptableRange<T> range) => new Configurable<T> { Value = defaultValue };
}

public class Configurable<T>
{
    public T Value;
}

public class ConfigAcceptableRange<T>
{
    public ConfigAcceptableRange(T min, T max)
    {
    }
}

// keeps the options that each mod registers, so that the menu can open them
public static class MachineConnector
{
    private static readonly Dictionary<string, OptionInterface> registered = new Dictionary<string, OptionInterface>();

    public static void SetRegisteredOI(string id, OptionInterface options) => registered[id] = options;
    public static OptionInterface GetRegisteredOI(string id) => registered.TryGetValue(id, out var options) ? options : null;
}

namespace Menu.Remix.MixedUI
{
    public class UIelement
    {
    }

    public class OpTab
    {
        public string name;
        public List<UIelement> items = new List<UIelement>();

        public OpTab(OptionInterface owner, string name) => this.name = name;
        public void AddItems(params UIelement[] items) => this.items.AddRange(items);
    }

    public class OpLabel : UIelement
    {
        public string text;
        public bool bigText;

        public OpLabel(float posX, float posY, string text, bool bigText = false)
        {
            this.text = text;
            this.bigText = bigText;
        }
    }

    public class OpUpdown : UIelement
    {
        public Configurable<float> config;

        public OpUpdown(Configurable<float> config, Vector2 pos, float sizeX, byte decimalNum) => this.config = config;
    }
}
