using UnityEngine;
using Xunit;

public class TextManagerTests : EngineTest
{
    static TextManager MakeTextManager()
    {
        EngineHost.RegisterResource("Strings/Persian", new TextAsset(
            "# test strings\n0\tBuy\tخرید\n\n3\tTip1\tاول\\nدوم\r\n"));
        return new GameObject("Text").AddComponent<TextManager>();
    }

    [Fact]
    public void PersianTextsComeFromTheirTables()
    {
        var text = MakeTextManager();

        Assert.Equal("Persian", text.SelectedLanguage.Name);
        Assert.True(text.SelectedLanguage.RightToLeft);
        Assert.Equal("خرید", TextManager.Buy);
        Assert.Equal("اول\nدوم", text.GetText("Tip1", 3));
        Assert.Null(TextManager.GetText("Tip1"));
    }

    [Fact]
    public void NumbersAndPricesUsePersianDigitsOnlyInPersian()
    {
        var text = MakeTextManager();

        Assert.Equal("۱۲۰۳۴۵۶۷۸۹", TextManager.GetText(1203456789));
        Assert.Equal("۹۸۷۶۵۴۳۲۱۰", TextManager.GetText(9876543210L));
        Assert.Equal("۱۲,۵۰۰", TextManager.GetFormatedPrice(12500));
        text.Persian = false;
        Assert.Equal("12,500", TextManager.GetFormatedPrice(12500));
        Assert.Equal("42", TextManager.GetText(42));
    }
}
