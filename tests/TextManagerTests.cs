/*
 * After Program.Register, a new TextManager writes ints, longs and grouped prices in Persian
 * digits, and switches to Western digits once Persian is set false.
 */
using UnityEngine;
using Xunit;

public class TextManagerTests : EngineTest
{
    [Fact]
    public void NumbersAndPricesUsePersianDigitsOnlyInPersian()
    {
        Program.Register();
        var text = new GameObject("Text").AddComponent<TextManager>();

        Assert.Equal("۱۲۰۳۴۵۶۷۸۹", TextManager.GetText(1203456789));
        Assert.Equal("۹۸۷۶۵۴۳۲۱۰", TextManager.GetText(9876543210L));
        Assert.Equal("۱۲,۵۰۰", TextManager.GetFormatedPrice(12500));
        text.Persian = false;
        Assert.Equal("12,500", TextManager.GetFormatedPrice(12500));
        Assert.Equal("42", TextManager.GetText(42));
    }
}
