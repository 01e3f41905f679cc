/*
 * Sets the static language choice and checks that LangScript labels and track names follow it;
 * TrackNameConverter is called once with a mode and once with the number 8.
 */
using Xunit;

public class LanguageTests
{
    [Fact]
    public void LabelsFollowTheChosenLanguage()
    {
        SelectionDataHolder.language = SelectionDataHolder.SelectedLanguage.Turkish;
        Assert.Equal("BAŞLAT", LangScript.Start);
        Assert.Equal("BİR DAHA GÖSTERME", LangScript.DontShow);
        Assert.Equal("ANTREMAN", Extentions.TrackNameConverter(SelectionDataHolder.SelectedMode.tutorial));

        SelectionDataHolder.language = SelectionDataHolder.SelectedLanguage.English;
        Assert.Equal("START", LangScript.Start);
        Assert.Equal("DON'T SHOW AGAIN", LangScript.DontShow);
        Assert.Equal("CAR PARK", Extentions.TrackNameConverter(8));
    }
}
