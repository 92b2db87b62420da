/*
 * Builds a priced parts list from scene fitments. Each article number gets one row holding
 * quantity, unit price, discount, net amount and the semicolon-joined object IDs, and the net
 * amounts add up in Sum. All the work happens in the constructor, and ExportTable and Sum expose
 * the result.
 */
using System;
using System.Collections;
using System.Data;
using CyroLor.SceneObjects;

namespace CyroLor
{
	public  class Export
	{
        private DataTable mExportTable;
        private decimal mSum;
        public Export(SceneObjectsArray fitments)
        {
            WriteExport(fitments);
        }




        private DataTable WriteExport(SceneObjectsArray fitments)
        {
            this.mExportTable = new DataTable("TmpTable");
            DataColumn column4 = new DataColumn(ResourceHelper.GetString("strTableArtNr"), Type.GetType("System.String"));
            DataColumn column1 = new DataColumn(ResourceHelper.GetString("strTableAnz"), Type.GetType("System.Int32"));
            DataColumn column2 = new DataColumn(ResourceHelper.GetString("strTableBez"), Type.GetType("System.String"));
            DataColumn column = new DataColumn(ResourceHelper.GetString("strTableBeschr")+"1", typeof(string));
            DataColumn column7 = new DataColumn(ResourceHelper.GetString("strTablePreis"), typeof(decimal));
            DataColumn column8 = new DataColumn(ResourceHelper.GetString("strTableRabatt"), typeof(decimal));
            DataColumn column3 = new DataColumn(ResourceHelper.GetString("strTableNetto"), typeof(decimal));
            DataColumn column9 = new DataColumn("ID", typeof(string));
            // Every column except the discount and ID columns is read-only.
            column4.ReadOnly = true;
            column1.ReadOnly = true;
            column2.ReadOnly = true;
            column.ReadOnly = true;
            column7.ReadOnly = true;
            column3.ReadOnly = true;
            try
            {
                mExportTable.Columns.Add(column9);
                mExportTable.Columns.Add(column4);
                mExportTable.Columns.Add(column1);
                mExportTable.Columns.Add(column2);
                mExportTable.Columns.Add(column);
                mExportTable.Columns.Add(column7);
                mExportTable.Columns.Add(column8);
                mExportTable.Columns.Add(column3);
            }
            catch (Exception)
            {}
            // The early returns leave mExportTable with its columns but no rows, so ExportTable is
            // not null for an empty scene.
            if (fitments.Count < 1)
                return null;
            ArrayList list = new ArrayList();
            // The loop starts at index 1, so the element at index 0 is never exported. Only
            // fitments that are not deleted and have LetExport set are collected.
            for (int z1 = 1; z1 < fitments.Count; z1++)
            {
                SceneFitment fitment = fitments[z1] as SceneFitment;
                if (fitment != null)
                    if (!fitment.Deleted && fitment.LetExport)
                        list.Add(z1);
            }
            if (list.Count == 0)
                return null;
            // Takes the first remaining index, removes and counts every later index with the same
            // ArtNr, and collects their IDs. For example, indexes 3, 5 and 8 with ArtNr X, Y, X
            // give a row for X with count 2 and IDs "id3;id8", then a row for Y.
            while (list.Count > 0)
            {
                int index = (int) list[0];
                int anzahl = 1;
                int i = 1;
                SceneFitment fit = (SceneFitment) (fitments[index]);
                string ids = fit.ObjId.ToString();
                for (; i < list.Count; i++)
                {
                    SceneFitment av =(SceneFitment) fitments[(int) list[i]];
                    if (fit.ArtNr == av.ArtNr)
                    {
                        list.RemoveAt(i);
                        i--;
                        anzahl++;
                        ids += ";" + av.ObjId;
                    }
                }
                SceneFitment fitment1 = (SceneFitment)fitments[index];
                DataRow row = this.mExportTable.NewRow();
                row[column4] = fitment1.ArtNr;
                row[column1] = anzahl;
                row[column2] = fitment1.ArtName;
                row[column] = fitment1.Description;
                // Price and discount come from the first fitment in the group and apply to the
                // whole count.
                decimal price = fitment1.Price;
                row[column7] = price.ToString("0.00");
                decimal discount = fitment1.Discount;
                // Net = price × (100 − discount)/100 × count. For example, price 50, discount 10
                // and count 2 give 0.5 × 90 × 2 = 90.00.
                decimal result2 =(price/ 100m)*(100m-discount) * anzahl;
                row[column8] = discount.ToString("0.00");
                row[column9] = ids;
                row[column3] = result2.ToString("0.00");
                // The sum adds the unrounded net values, so it can differ slightly from the total
                // of the two-place row values.
                mSum = mSum + result2;
                this.mExportTable.Rows.Add(row);
                list.RemoveAt(0);
            }
            return mExportTable;
        }

        #region properties


        public DataTable ExportTable
        {
            get { return mExportTable; }
        }

        public decimal Sum
        {
            get { return mSum; }
        }
        #endregion

    }
}
