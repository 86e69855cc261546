using System.Data;
using System.Linq;
using System.Windows.Forms;
using CALLAVIO.Forms.COM;
using Xunit;

namespace LMS_PDA.Tests
{
    public class MainTests
    {
        [Fact]
        public void Start_ShowsLoginScreenWithLanguages()
        {
            Ui.Run(() =>
            {
                MAIN main = new MAIN();
                Ui.Boxes(() => main.Show());
                try
                {
                    ComboBox cboLanguage = Ui.Get<ComboBox>(main, "cboLanguage");
                    Assert.True(main.Visible);
                    Assert.Equal("LMS_PDA", main.Text);
                    Assert.Equal(new[] { "Local", "English", "Korean" },
                        ((DataTable)cboLanguage.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["DSP"]));
                    Assert.False(Ui.Get<Panel>(main, "pnlMenu").Visible);
                }
                finally { main.Dispose(); }
            });
        }
    }
}
