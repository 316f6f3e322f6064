/*
 * Checks the English read-time text: from the cases, values above five minutes round to the
 * nearest five, and sixty rounded minutes become an hour.
 */
using System;
using PelriRia.Mobile.ViewModels;
using PelriRia.Tests.Forms;
using Xunit;

namespace PelriRia.Tests.ViewModels
{
    [Collection("Mvx")]
    public class SingleProductViewModelTests
    {
        [Fact]
        public void ReadTimeTextRoundsToFiveMinutesAboveFiveAndCarriesSixtyMinutesIntoTheHour()
        {
            Texts.Register("en");
            var viewModel = FormsHost.ViewModel<SingleProductViewModel>();
            string Text(int h, int min, int s) => viewModel.GetFormatedEstimatedReadTime(new TimeSpan(h, min, s));

            // 3 min 36 s is below five, so it rounds to the whole minute: 4.
            Assert.Equal("4 minutes", Text(0, 3, 36));
            Assert.Equal("35 minutes", Text(0, 37, 0));
            Assert.Equal("1 hour and 5 minutes", Text(1, 3, 0));
            // 1 h 59 min 59 s rounds to 120 minutes, shown as "2 hours" with no minutes part.
            Assert.Equal("2 hours", Text(1, 59, 59));
        }
    }
}
