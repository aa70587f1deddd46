// The Stats screen and the Options screen.
using Xunit;

public class StatsOptionsTests : Play
{
    [Fact]
    public void StatsShowTheDefaultsAndOptionsSetAndKeepTheVolumes()
    {
        Continue(1, 0, ToLevel1_5);
        var stats = Do("click StatsBtn", "wait 1", "show");
        Assert.Contains("label maxHp: 40", stats);
        Assert.Contains("label upTime: 3 secs", stats);
        Assert.Contains("label tapRadius: Level 1", stats);

        Do("click OptionsBtn", "wait 1", "slide MusicSlider 0.5");
        // The slider is set to 0.5 but the music plays at 0.296, so the slider value is not passed
        // through unchanged.
        Assert.Contains("music volume 0.296", Do("show"));
        // Moving the SFX slider plays a sound at the new volume at once.
        Assert.Contains("[sound] storeSelect 0.2", Do("slide SFXSlider 0.2"));
        Assert.Contains("[sound] snap 0.03", Do("click MapBtn", "wait 1"));   // 0.15 x 0.2
        Assert.Contains("[quit]", Do("click QuitBtn"));

        // With no arguments, Continue starts a new run on the same folder, so what follows reads
        // the persisted volumes.
        Continue();
        Assert.Contains("music volume 0.296", Do("show"));     // the saved volume, before Options opens
        var options = Do("click OptionsBtn", "wait 1", "show");
        Assert.Contains("slider MusicSlider: 0.5", options);
        Assert.Contains("slider SFXSlider: 0.2", options);
    }
}
