// The save's round trip rules (the job itself needs the levels).
using System.IO;
using System.Linq;
using Xunit;

public class SaveTests : Play
{
    [Fact]
    public void ContinueReloadsTheInventoryByNameAndAppliesItOnce()
    {
        // Gone matches no item, so it is logged and dropped while the two known names load in save
        // order; each applies once, since ShieldHp applied twice would lift the default maxHp of
        // 40 to 60 instead of 50.
        var log = Continue(1, 0, ToLevel1_4, "ShieldHp", "Gone", "StrikeDmg1");
        Assert.Contains("[error] Tried to load: (Gone) but it doesn't exist!", log);
        var stats = GameState.playerStats;
        Assert.Equal(new[] { "ShieldHp", "StrikeDmg1" }, stats.Inventory.Select(i => i.name));
        Assert.Equal(50, stats.maxHp);
        Assert.Equal(75, stats.strikePower);
    }

    [Fact]
    public void AnOlderGameVersionRefundsTheItemsAsSkillPoints()
    {
        // Unlike the other tests' Continue(1, 0, ...), this save is turned back into points
        // instead of being reloaded.
        Continue(0, 2, ToLevel1_4, "ShieldHp", "StrikeDmg1", "TapArea");
        var stats = GameState.playerStats;
        Assert.Equal(4, stats.skillPoints);         // 2 + 3 items - 1
        Assert.Empty(stats.Inventory);
        // 40 is the default maxHp, so the refunded ShieldHp no longer counts.
        Assert.Equal(40, stats.maxHp);
        Assert.Equal(GameState.gameVersion, stats.gameVersion);
    }

    [Fact]
    public void AnUnreadableSaveLogsTheErrorAndTheProgramGoesOn()
    {
        Directory.CreateDirectory(dir);
        var save = Path.Combine(dir, "playerSave.xml");
        // An empty file is not valid XML, so the Continue below takes the deserializer's failure
        // path.
        File.WriteAllText(save, "");
        Start();
        Assert.Contains("[error] Deserializer Failed.", Do("click ContinueBtn", "wait 3"));
        Assert.False(session.Ended);
        Assert.Contains("scene TitleScreen", Do("show"));
    }
}
