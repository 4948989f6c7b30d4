using Xunit;

/// <summary>
/// The XP levels the end board fills its bar between, and the upgrade price tables.
/// </summary>
public class StaticsTests : EngineTest
{
    [Fact]
    public void XpLevelsMeetAtTheNextLevelThresholds()
    {
        // Level n runs from GetNextXpLevel(n - 1) up to GetNextXpLevel(n) - 1; level 0 from 0.
        Assert.Equal(0, Statics.GetNextXpLevel(-1));
        Assert.Equal(new long[] { 1000, 2500, 4500, 7000 }, new[] { Statics.GetNextXpLevel(0), Statics.GetNextXpLevel(1), Statics.GetNextXpLevel(2), Statics.GetNextXpLevel(3) });
        for (int level = 0; level < 6; level++)
        {
            Assert.Equal(level, Statics.GetXpLevel(Statics.GetNextXpLevel(level - 1)));
            Assert.Equal(level, Statics.GetXpLevel(Statics.GetNextXpLevel(level) - 1));
        }
    }

    [Fact]
    public void PricesGrowFromTheRoundedPriceBeforeAndRoundDownToHundreds()
    {
        var prices = new int[] { 1000, 0, 0 };
        Statics.CalcPrice(ref prices, 0.33f);
        // 1330 -> 1300, then 1300 * 1.33 = 1729 -> 1700.
        Assert.Equal(new[] { 1000, 1300, 1700 }, prices);
    }
}
