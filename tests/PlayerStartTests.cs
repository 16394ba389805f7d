/*
 * Checks that the Player form starts on the installed data without showing any message box. It
 * also checks that the form is visible, the user is Admin and the playlist grid has its columns.
 */
using System.Windows.Forms;
using WavPlayer;
using Xunit;

namespace Tests
{
    /// <summary>The Player form's start on the shipped Data files, under Xvfb.</summary>
    public class PlayerStartTests
    {
        [Fact]
        public void PlayerStartsWithTheShippedDataAndNoErrorBox()
        {
            TestApp.Install();
            Player p = TestApp.StartPlayer();
            try
            {
                Assert.Empty(TestApp.MessageBoxes);
                Assert.True(p.Visible);
                Assert.Equal("Admin", AppVars.User);
                Assert.True(TestApp.Field<DataGridView>(p, "PlaylistGrid").Columns.Count > 0);
            }
            finally
            {
                // This runs in finally so that a failed assertion still closes the form, and the
                // next test starts with no Player open.
                TestApp.Close(p);
            }
        }
    }
}
