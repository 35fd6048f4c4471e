/*
 * Opens a window with a twelve-column grid and has dranotor.bsl fill it from the invoice file and
 * tag names given on the command line, before the message loop starts.
 */
using System;
using System.Windows.Forms;
using IxvaVex;

namespace Example
{
    static class Program
    {
        // Kullanım: Example.exe fatura.xml STOK_KODU URUN_ADI
        [STAThread]
        static void Main(string[] args)
        {
            Form frm = new Form { Text = "IxvaVex", Width = 1200, Height = 300 };
            DataGridView grd = new DataGridView { Dock = DockStyle.Fill };
            foreach (string kolon in new[] { "İD", "Stok Kodu", "Ürün Adı", "Miktar", "Birim", "Birim Fiyat", "İskonto Oranı",
                "İskonto Tutarı", "KDV Oranı", "KDV Tutarı", "Mal Hizmet Tutarı", "Firma" })
            {
                grd.Columns.Add(kolon, kolon);
            }
            frm.Controls.Add(grd);
            // Three arguments are required, and the grid's columns must already exist before bsl
            // adds rows.
            new dranotor().bsl(args[0], grd, args[1], args[2]);
            Application.Run(frm);
        }
    }
}
