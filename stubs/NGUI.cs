// Stand-in for the NGUI widgets and inventory classes that the game's scripts use.
// Widgets only hold their state; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour { }

public static class NGUITools
{
    // Both ends included.
    public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}

public class InvBaseItem
{
    public int id;
    public int minItemLevel;
    public int maxItemLevel;
}

public class InvGameItem
{
    public enum Quality { Scrap, Rusty, Chipped, Used, Plain, Solid, Fine, Tuned, Choice, Rare, Prized, Peerless }

    public readonly int id;
    public readonly InvBaseItem baseItem;
    public Quality quality;
    public int itemLevel;

    public InvGameItem(int id, InvBaseItem baseItem) { this.id = id; this.baseItem = baseItem; }
}

// A component holding base items; FindByID searches every loaded database.
public class InvDatabase : MonoBehaviour
{
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static InvBaseItem FindByID(int id)
    {
        return Player.objects.SelectMany(o => o.GetComponents<InvDatabase>()).SelectMany(d => d.items).FirstOrDefault(i => i.id == id);
    }
}

public class InvEquipment : MonoBehaviour
{
    public readonly List<InvGameItem> equipped = new List<InvGameItem>();

    public void Equip(InvGameItem item) { equipped.Add(item); }
}
