/*
 * Checks which background themes the theme view model offers, and that saving a dealer's theme
 * twice leaves a single stored row holding the later choice. The login singleton's institution and
 * dealer ids are swapped for test values only around the saves and put back in a finally. The
 * stored row is then deleted so that later tests in the Preferences collection, which xUnit runs
 * one at a time, never see it.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CommonFrontEnd.Global;
using CommonFrontEnd.SharedMemories;
using CommonFrontEnd.ViewModel.Profiling;
using Xunit;

namespace CommonFrontEnd.Tests.Preferences
{
    /// <summary>
    /// The background theme: offered from BACKGROUND_THEMES and stored per dealer in
    /// DEALER_STYLE_SETTINGS.
    /// </summary>
    [Collection("Preferences")]
    public class ThemeTests
    {
        [Fact]
        public void AThemeChosenIsStoredOncePerDealerAndBlueIsNotOffered()
        {
            DatabaseFileDetails.CreateDatabases();
            ThemeColorVM themes = ThemeColorVM.GetInstance;
            Assert.Contains("DarkTheme", themes.StyleType);
            Assert.Contains("LightTheme", themes.StyleType);
            Assert.DoesNotContain("BlueTheme", themes.StyleType);

            // Keep the shared singleton's ids so the finally can put them back even if an
            // assertion fails.
            int instId = UtilityLoginDetails.GETInstance.InstId, dealerId = UtilityLoginDetails.GETInstance.DealerId;
            UtilityLoginDetails.GETInstance.InstId = 4711;
            UtilityLoginDetails.GETInstance.DealerId = 23;
            try
            {
                themes.SelectedStyle = "DarkTheme";
                // The saved row is keyed by the ids set above, so the queries below look for 4711
                // and 23.
                Assert.Equal(1, themes.InsertDealerThemeSettings());
                themes.SelectedStyle = "LightTheme";
                Assert.Equal(1, themes.InsertDealerThemeSettings());
            }
            finally
            {
                UtilityLoginDetails.GETInstance.InstId = instId;
                UtilityLoginDetails.GETInstance.DealerId = dealerId;
            }

            DataAccessLayer settings = new DataAccessLayer();
            try
            {
                SQLiteParameter[] dealer = { new SQLiteParameter("@m", "4711"), new SQLiteParameter("@t", "23") };
                // Exactly one row after two saves: the second save replaced the first instead of
                // adding another.
                Assert.Equal(1L, settings.ExecuteScalar(Priority.SETTINGS, "SELECT count(1) FROM DEALER_STYLE_SETTINGS WHERE DealerMemberId=@m AND DealerTraderId=@t", CommandType.Text, dealer));
                dealer = new[] { new SQLiteParameter("@m", "4711"), new SQLiteParameter("@t", "23") };
                // The row holds the later choice, LightTheme, not DarkTheme.
                Assert.Equal("LightTheme", settings.ExecuteScalar(Priority.SETTINGS, "SELECT ThemeName FROM DEALER_STYLE_SETTINGS WHERE DealerMemberId=@m AND DealerTraderId=@t", CommandType.Text, dealer));
            }
            finally
            {
                // A dealer's theme left stored would have the program's start (populateTheme)
                // apply it, which can't be done here, in the tests after this one.
                settings.ExecuteNonQuery(Priority.SETTINGS, "DELETE FROM DEALER_STYLE_SETTINGS WHERE DealerMemberId=@m AND DealerTraderId=@t", CommandType.Text, new[] { new SQLiteParameter("@m", "4711"), new SQLiteParameter("@t", "23") });
                settings.CloseConnection(Priority.SETTINGS);
            }
        }
    }
}
