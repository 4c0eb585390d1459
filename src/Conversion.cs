using System;
using System.Data;
using VelroRio.Text;

namespace VelroRio.WinControls.DualSelectBox
{
    #region Structs
	/// <summary>
	/// Simple value structure
	/// </summary>
	public class DualSelectItem
	{
		private string text,val,tooltip;
		private bool selected;
		
		/// <summary>
		/// All four fields are stored as given; no argument is checked for null.
		/// </summary>
		public DualSelectItem(string text,string val,string tooltip, bool selected)
		{
			this.text = text;
			this.val = val;
			this.tooltip = tooltip;
			this.selected = selected;
		
		}
		/// <summary>
		/// Item text
		/// </summary>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}
		/// <summary>
		/// Item value
		/// </summary>
		public string Value
		{
			get { return val; }
			set { val = value; }
		}
		/// <summary>
		/// Item tooltip
		/// </summary>
		public string Tooltip
		{
			get { return tooltip; }
			set { tooltip = value; }
		}
		/// <summary>
		/// Item selection state
		/// </summary>
		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}
	}
    #endregion

    #region Class Conversion
    /// <summary>
    /// Value conversion between DataTable and control
    /// </summary>
    public class Conversion
    {
        /// <summary>
        /// Private constructor: the class only exposes static members and is never instantiated.
        /// </summary>
        private Conversion()
        {
        }


        /// <summary>
        /// Fills a DataTable object based on another object (DualSelectCollection, Array or IList)
        /// </summary>
        /// <param name="source">Source value (DualSelectCollection | Array | IList)</param>
        /// <returns></returns>
        public static DataTable DataTableFromObject(object source)
        {
            // A null source yields null rather than an empty table.
            if (source==null) return null;

            DataTable dtLocal = new DataTable();
            DataColumn dcValue = new DataColumn(StringTable.ResourceText08(),typeof(string));
            DataColumn dcSelected = new DataColumn(StringTable.ResourceText09(),typeof(bool));
            dtLocal.Columns.AddRange(new DataColumn[]{dcValue,dcSelected});

            if (source is DualSelectCollection)
            {
                DualSelectCollection dscCurrent = (DualSelectCollection) source;
                DataColumn dcTooltip = new DataColumn(StringTable.ResourceText10(),typeof(string));
                dtLocal.Columns.Add(dcTooltip);				
                //ObjCollection to DataTable
                dtLocal.BeginLoadData();
                for (int n=0;n<dscCurrent.Count;n++)
                {
                    // The value column receives each item's Text rather than its Value; the third
                    // column holds the tooltip.
                    dtLocal.Rows.Add(new object[]{dscCurrent[n].Text,dscCurrent[n].Selected,dscCurrent[n].Tooltip});
                }
                dtLocal.EndLoadData();
            }
            else if (source is Array)
            {
                // Read through IList, so that an array of value types such as int[] works too;
                // the string column stores each value as text.
                System.Collections.IList objValues = (System.Collections.IList) source;
                //Array to DataTable
                dtLocal.BeginLoadData();				
                for (int n=0;n<objValues.Count;n++)
                {
                    // Rows built from a plain array or list always start unselected.
                    dtLocal.Rows.Add(new object[]{objValues[n],false});
                }
                dtLocal.EndLoadData();
            }
            else if (source is System.Collections.IList)
            {
                System.Collections.IList iCurrent = (System.Collections.IList) source;
                //ArrayList/IList to DataTable
                dtLocal.BeginLoadData();				
                for (int n=0;n<iCurrent.Count;n++)
                {
                    dtLocal.Rows.Add(new object[]{iCurrent[n],false});
                }
                dtLocal.EndLoadData();
            }
            else 
            {
                throw new Exception(StringTable.ResourceText32());		
            }			
            // Marks every loaded row as Unchanged, so later edits by the control show up as
            // modifications against this baseline.
            dtLocal.AcceptChanges();
            return dtLocal;
        }

        /// <summary>
        /// Fills a new Unselected and Selected values , given and empty table, with given targetType test.
        /// </summary>
        /// <param name="source">Source value DataTable</param>
        /// <param name="targetType">Object to verify type</param>
        /// <param name="objUnselected">Unselected Output value</param>
        /// <param name="objSelected">Selected Output value</param>
        public static void ObjectsFromDataTable(DataTable source, object targetType, ref object objUnselected, ref object objSelected)
        {
            //selected column required
            VerifyColumn(source,StringTable.ResourceText09(),typeof(bool));
            //value field required
            VerifyColumn(source,StringTable.ResourceText08(),typeof(string));

            //Normally, 2 fields: values and selected
            string sqlSelectUnselected = string.Format(StringTable.ResourceText07(),StringTable.ResourceText09(),false);
            string sqlSelectSelected = string.Format(StringTable.ResourceText07(),StringTable.ResourceText09(),true);
            
            //Splits selected and unselected
            DataRow[] rowUnselected = source.Select(sqlSelectUnselected); 
            DataRow[] rowSelected = source.Select(sqlSelectSelected); 
            
            // Only the kind of targetType is inspected; its contents are ignored. An array target
            // always yields two string[] outputs whatever its element type. This test comes before
            // the IList test for the same reason as in DataTableFromObject.
            if (targetType is Array)
            {
                objUnselected = new string[rowUnselected.Length];
                objSelected = new string[rowSelected.Length];
                string[] ssUnselected = (string[]) objUnselected;
                string[] ssSelected = (string[]) objSelected;

                for (int n=0;n<rowUnselected.Length;n++)
                {
                    // Values come out in the order Select returns the matching rows, and each is
                    // converted with ToString.
                    ssUnselected[n] = rowUnselected[n][StringTable.ResourceText08()].ToString();
                }		
                for (int n=0;n<rowSelected.Length;n++)
                {
                    ssSelected[n] = rowSelected[n][StringTable.ResourceText08()].ToString();
                }		
            }
            else if (targetType is System.Collections.IList)
            {
                // Capacities are preset from the row counts, so adding the values never
                // reallocates.
                objUnselected = new System.Collections.ArrayList(rowUnselected.Length);
                objSelected = new System.Collections.ArrayList(rowSelected.Length);
                System.Collections.ArrayList alValuesUnselected = (System.Collections.ArrayList) objUnselected;
                System.Collections.ArrayList alValuesSelected = (System.Collections.ArrayList) objSelected;
				
                for (int n=0;n<rowUnselected.Length;n++)
                {
                    alValuesUnselected.Add(rowUnselected[n][StringTable.ResourceText08()].ToString());
                }
                for (int n=0;n<rowSelected.Length;n++)
                {
                    alValuesSelected.Add(rowSelected[n][StringTable.ResourceText08()].ToString());
                }
            }
            else 
            {
                throw new Exception(StringTable.ResourceText31());
            }
        }

        private static void VerifyColumn(DataTable dtLocal, string strFieldName, Type tpFieldType)
        {
            // The Columns indexer returns null for an unknown name, so presence must be checked
            // before DataType is read.
            if (dtLocal.Columns[strFieldName]==null)
            {
                throw new Exception(strFieldName + StringTable.ResourceText29());			
            }
            if (dtLocal.Columns[strFieldName].DataType!=tpFieldType)
            {
                throw new Exception(strFieldName + StringTable.ResourceText30());			
            }
        }

        /// <summary>
        /// Simple, Fast assignment of Selected values from DataTable to DualSelectCollection
        /// </summary>
        /// <param name="dtSource">DataTable source</param>
        /// <param name="current">DualSelectCollection containing Values [ DataTable(0)=Text and 
        /// DualSelectCollection[0].Text must be identical in same order to update]</param>
        public static void DualSelectCollectionFromDataTable(DataTable dtSource, ref object current)
        {
            // Rows are matched to items by position only, not by text. Row n updates item n, so
            // the table's row order and count must follow the collection's.
            if (!(current is DualSelectCollection)) throw new Exception(StringTable.ResourceText28());
            VerifyColumn(dtSource,StringTable.ResourceText09(),typeof(bool));

            DualSelectCollection dscCurrent = (DualSelectCollection) current;
            for (int n=0;n<dtSource.Rows.Count;n++)
            {		
                // The unboxing cast throws InvalidCastException if a row's selected cell holds
                // DBNull.
                dscCurrent[n].Selected = (bool) dtSource.Rows[n][StringTable.ResourceText09()];									
            }		
        }
    }
    #endregion
}
