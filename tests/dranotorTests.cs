/*
 * Tests dranotor.bsl under xUnit by writing invoice XML to a temporary file and checking the
 * strings bsl puts into a twelve-column grid. Satir builds one LINE followed by its DISCOUNT
 * record. Yukle wraps these in INVOICE with a SENDER_DEF firm name and calls bsl with the
 * STOK_KODU and URUN_ADI tag names. Hucreler reads a row back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace IxvaVex.Tests
{
    public class dranotorTests
    {
        // Bir fatura satırı ve ardından gelen iskonto kaydı (QUANTITY 0, DISCOUNT_RATE, TOTAL).
        static string Satir(string id, string stok, string urun, string kdvOrani = "<VAT_RATE>20</VAT_RATE>",
            string kdvTutari = "<VAT_AMOUNT>4.50</VAT_AMOUNT>", string miktar = "10")
        {
            return "<LINE><InvoiceLineID>" + id + "</InvoiceLineID><STOK_KODU>" + stok + "</STOK_KODU><URUN_ADI>" + urun +
                "</URUN_ADI><QUANTITY>" + miktar + "</QUANTITY><UNITSET_CODE>ADET</UNITSET_CODE><PRICE>2.50</PRICE><TOTAL>25.00</TOTAL>" +
                kdvOrani + kdvTutari + "<VAT_BASE>22.50</VAT_BASE></LINE>" +
                "<DISCOUNT><QUANTITY>0</QUANTITY><DISCOUNT_RATE>10.00</DISCOUNT_RATE><TOTAL>2.50</TOTAL></DISCOUNT>";
        }

        static void Yukle(dranotor d, DataGridView grd, string firma, params string[] satirlar)
        {
            string yol = Path.GetTempFileName();
            File.WriteAllText(yol, "<INVOICE><SENDER_DEF>" + firma + "</SENDER_DEF>\n  " + string.Concat(satirlar) + "\n</INVOICE>");
            d.bsl(yol, grd, "STOK_KODU", "URUN_ADI");
        }

        static DataGridView Grid()
        {
            // With the new-row placeholder turned off, Rows.Count counts only the rows that bsl
            // added.
            DataGridView grd = new DataGridView { AllowUserToAddRows = false };
            for (int i = 0; i < 12; i++)
            {
                grd.Columns.Add("k" + i, "k" + i);
            }
            return grd;
        }

        static string[] Hucreler(DataGridViewRow row)
        {
            // The string cast means cells are expected to hold strings; an empty cell yields null.
            return row.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray();
        }

        [Fact]
        public void IkiSatirliFaturaIkiSatirEkler()
        {
            DataGridView grd = Grid();
            Yukle(new dranotor(), grd, "Firma A", Satir("1", "S1", "Kalem"), Satir("2", "S2", "Defter"));

            Assert.Equal(2, grd.Rows.Count);
            // Traced from Satir's defaults: the discount rate, discount amount and VAT base come
            // back with a comma (10,00, 2,50, 22,50), while the price and VAT amount stay as
            // written (2.50, 4.50).
            Assert.Equal(new[] { "1", "S1", "Kalem", "10", "ADET", "2.50", "10,00", "2,50", "20", "4.50", "22,50", "Firma A" },
                Hucreler(grd.Rows[0]));
            Assert.Equal(new[] { "2", "S2", "Defter" }, Hucreler(grd.Rows[1]).Take(3));
            Assert.Equal("Firma A", grd.Rows[1].Cells[11].Value);
        }

        [Fact]
        public void SifirMiktarliSatirKendiMiktariniAlir()
        {
            DataGridView grd = Grid();
            Yukle(new dranotor(), grd, "Firma A", Satir("1", "S1", "Kalem", miktar: "0"), Satir("2", "S2", "Defter"));

            // A zero QUANTITY on a LINE is kept as that line's own value and does not change the
            // next line's 10.
            Assert.Equal(new[] { "0", "10" }, grd.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[3].Value));
        }

        [Fact]
        public void IkinciDosyaYalnizcaKendiSatirlariniEkler()
        {
            DataGridView grd = Grid();
            dranotor d = new dranotor();
            Yukle(d, grd, "Firma A", Satir("1", "S1", "Kalem"));
            // The same dranotor instance is reused, so this checks that the second load adds only
            // its own row and its own firm name.
            Yukle(d, grd, "Firma B", Satir("7", "S7", "Silgi"));

            Assert.Equal(2, grd.Rows.Count);
            Assert.Equal(new[] { "7", "S7", "Silgi" }, Hucreler(grd.Rows[1]).Take(3));
            Assert.Equal("Firma B", grd.Rows[1].Cells[11].Value);
        }

        [Fact]
        public void BosKdvSifirOlur()
        {
            DataGridView grd = Grid();
            // Both an empty tag and a single space must end up as "0" in the VAT rate and VAT
            // amount cells.
            Yukle(new dranotor(), grd, "Firma A", Satir("1", "S1", "Kalem", "<VAT_RATE></VAT_RATE>", "<VAT_AMOUNT></VAT_AMOUNT>"),
                Satir("2", "S2", "Defter", "<VAT_RATE> </VAT_RATE>", "<VAT_AMOUNT> </VAT_AMOUNT>"));

            foreach (DataGridViewRow row in grd.Rows)
            {
                Assert.Equal("0", row.Cells[8].Value);
                Assert.Equal("0", row.Cells[9].Value);
            }
        }
    }
}
