/*
 * Reads an XML invoice file and shows its lines in a DataGridView. bsl streams the file once and
 * drops the text of each recognized element into one list per field, with the stock-code and
 * product-name element names given by the caller. It then walks the lists by index, treating entry
 * i of each as invoice line i. Each set of twelve values goes to verikaydet, which appends it as a
 * grid row. The lists are fields recreated at the start of every bsl call, so each call starts
 * empty, while the grid keeps rows added by earlier calls.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace IxvaVex
{
    public class dranotor
    {
        //Faturalar XML uzantılı olucak Excel değil

        #region Değişkenlerim

        ArrayList İD;
        ArrayList StokKodu;
        ArrayList UrunAdi;
        ArrayList Miktar;
        ArrayList Birim;
        ArrayList Birim_Fiyat;
        ArrayList İskonto_Oranı;
        ArrayList İskonto_Tutarı;
        ArrayList KDV_Oranı;
        ArrayList KDV_Tutarı;
        ArrayList Mal_Hizmet_Tutarı;
        ArrayList Kolonlar;
        /// <summary>
        /// Holds every SENDER_DEF text, but only its first entry is shown, on every row.
        /// </summary>
        ArrayList Firmaadlari;

        #endregion

        /// <summary>
        /// yol is the file path, grd the target grid, and stokodu and urunadi the element names
        /// whose text fills the stock-code and product-name columns. These two names are tested
        /// before the fixed names below, so if one equals, say, "PRICE", those elements fill that
        /// column and the price list stays short.
        /// </summary>
        public void bsl(string yol, DataGridView grd, string stokodu, string urunadi)
        {
            // Toggles between consecutive TOTAL elements.
            int toplamSayaci = 0;
            #region Değişkenlerimin türünü belirttim
            İD = new ArrayList();
            StokKodu = new ArrayList();
            UrunAdi = new ArrayList();
            Miktar = new ArrayList();
            Birim = new ArrayList();
            Birim_Fiyat = new ArrayList();
            İskonto_Oranı = new ArrayList();
            İskonto_Tutarı = new ArrayList();
            KDV_Oranı = new ArrayList();
            KDV_Tutarı = new ArrayList();
            Mal_Hizmet_Tutarı = new ArrayList();
            Kolonlar = new ArrayList();
            Firmaadlari = new ArrayList();
            #endregion

            #region XML dosyasını okuyorum
            XmlTextReader xreader = new XmlTextReader(yol);
            // With no resolver set, external resources such as an outside DTD are not fetched
            // while parsing.
            xreader.XmlResolver = null;
            // The file is closed when reading ends, also on a parse error.
            using (xreader)
            while (xreader.Read())
            {
                #region Yeni bir İD geldiğinde okuyan liste
                if (xreader.NodeType == XmlNodeType.Element)
                {
                    //Yeni bir InvoiceLineID sayesinde yeni fatura satırı geldiğini anlayabiliyoruz
                    if (xreader.Name == "InvoiceLineID")
                    {
                        // Moves the reader to the element's text node; for an empty element the
                        // value taken is empty, or that of the node after it.
                        xreader.Read();
                        İD.Add(xreader.Value);
                    }
                    else if (xreader.Name == stokodu)
                    {
                        xreader.Read();
                        StokKodu.Add(xreader.Value);

                    }
                    else if (xreader.Name == urunadi)
                    {
                        xreader.Read();
                        UrunAdi.Add(xreader.Value);

                    }
                    else if (xreader.Name == "QUANTITY")
                    {
                        xreader.Read();
                        // Only the first QUANTITY after each InvoiceLineID is kept; the one in the
                        // line's discount entry that follows is skipped.
                        if (Miktar.Count < İD.Count)
                        {
                            Miktar.Add(xreader.Value);
                        }
                    }

                    else if (xreader.Name == "UNITSET_CODE")
                    {
                        xreader.Read();
                        Birim.Add(xreader.Value);
                    }
                    else if (xreader.Name == "PRICE")
                    {
                        xreader.Read();
                        Birim_Fiyat.Add(xreader.Value);
                    }
                    else if (xreader.Name == "DISCOUNT_RATE")
                    {
                        xreader.Read();
                        // Decimal points become commas, so "12.5" is stored as "12,5". Only
                        // discount rate, discount amount and VAT base are converted this way; the
                        // other numbers are kept as written in the file.
                        İskonto_Oranı.Add(xreader.Value.Replace(".", ","));
                    }
                    else if (xreader.Name == "TOTAL")
                    {
                        xreader.Read();
                        // With TOTAL values a, b, c, d in turn, b and d are stored as discount
                        // amounts and a and c are dropped. The counter is not reset per invoice
                        // line, so an odd number of TOTALs in one line shifts the pairing for
                        // every line after it.
                        if (toplamSayaci == 1)
                        {
                            İskonto_Tutarı.Add(xreader.Value.Replace(".", ","));
                            toplamSayaci = 0;
                        }
                        else
                        {
                            toplamSayaci++;
                        }

                    }
                    else if (xreader.Name == "VAT_RATE")
                    {
                        xreader.Read();
                        // A blank VAT rate, empty or whitespace-only, becomes "0" as the VAT amount does.
                        if (xreader.Value.Trim() == "")
                        {
                            KDV_Oranı.Add("0");
                        }
                        else
                        {
                            KDV_Oranı.Add(xreader.Value);
                        }
                    }
                    else if (xreader.Name == "VAT_AMOUNT")
                    {
                        xreader.Read();
                        if (xreader.Value.Trim() == "")
                        {
                            KDV_Tutarı.Add("0");
                        }
                        else
                        {
                            KDV_Tutarı.Add(xreader.Value);
                        }


                    }
                    else if (xreader.Name == "VAT_BASE")
                    {
                        xreader.Read();
                        Mal_Hizmet_Tutarı.Add(xreader.Value.Replace(".", ","));
                    }
                    else if (xreader.Name == "SENDER_DEF")
                    {
                        xreader.Read();
                        Firmaadlari.Add(xreader.Value);
                    }
                    #endregion
                }

            }
            #endregion

            #region Gerekli yerlere bu diziden veri çekiyorum
            // Rows are driven by the count of InvoiceLineID values. If any other list has fewer
            // entries, or no SENDER_DEF was found, the indexing throws and the rows already added
            // stay in the grid. Extra entries in the other lists are ignored.
            for (int i = 0; i < İD.Count; i++)
            {
                verikaydet(grd,
                    İD[i].ToString(),
                    StokKodu[i].ToString(),
                    UrunAdi[i].ToString(),
                    Miktar[i].ToString(),
                    Birim[i].ToString(),
                    Birim_Fiyat[i].ToString(),
                    İskonto_Oranı[i].ToString(),
                    İskonto_Tutarı[i].ToString(),
                    KDV_Oranı[i].ToString(),
                    KDV_Tutarı[i].ToString(),
                    Mal_Hizmet_Tutarı[i].ToString(),
                    Firmaadlari[0].ToString()
                     );
            }

            #endregion
        }

        void verikaydet(DataGridView grd, params string[] veri)
        {
            // Exactly twelve values are placed, in the order bsl passes them: ID, stock code,
            // product name, quantity, unit, price, discount rate, discount amount, VAT rate, VAT
            // amount, VAT base and sender, which land in the grid's columns in that order.
            grd.Rows.Add(veri[0], veri[1], veri[2], veri[3], veri[4], veri[5], veri[6], veri[7], veri[8], veri[9], veri[10], veri[11]);
            // Forces the grid to lay itself out again after each added row.
            grd.PerformLayout();
        }

    }
}
