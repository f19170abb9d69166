/*
 * Checks that EquipItems, after one Player.Step, equips the listed database items in order, each
 * with a quality from 0 to 11 and a level within its base item's minimum and maximum. It also
 * checks that an unknown id logs a warning and that the component then removes itself. Parallel
 * runs are off because tests share the static Player and Debug state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EquipItemsTests
{
    [Fact]
    public void EquipsKnownItemsWarnsOnUnknownAndRemovesItself()
    {
        Player.Reset();
        Debug.lines.Clear();
        GameObject hero = new GameObject("Hero");
        InvDatabase database = hero.AddComponent<InvDatabase>();
        database.items.Add(new InvBaseItem { id = 1, minItemLevel = 3, maxItemLevel = 5 });
        database.items.Add(new InvBaseItem { id = 2, minItemLevel = 7, maxItemLevel = 7 });
        // Id 99 matches no database entry, so only 1 and 2 should be equipped.
        hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 99, 2 };

        Player.Step();

        InvGameItem[] equipped = hero.GetComponent<InvEquipment>().equipped.ToArray();
        Assert.Equal(new[] { 1, 2 }, equipped.Select(i => i.id));
        Assert.All(equipped, i => Assert.InRange((int)i.quality, 0, 11));
        Assert.InRange(equipped[0].itemLevel, 3, 5);
        Assert.Equal(7, equipped[1].itemLevel);
        Assert.Contains("Warning: Can't resolve the item ID of 99", Debug.lines);
        Assert.Null(hero.GetComponent<EquipItems>());
    }
}
