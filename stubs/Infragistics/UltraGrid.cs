// Stand-in for the Infragistics UltraWinGrid, which no registry here serves: a plain WinForms
// control that draws nothing; its rows, column filters, selection and layout settings are real,
// and only the members that the sale library and its callers use are here.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    [Flags]
    public enum SummaryDisplayAreas { None = 0, BottomFixed = 1, InGroupByRows = 2 }

    public enum FilterUIType { Default, HeaderIcons }

    /// <summary>The grid: its rows are those of the bound DataTable, DataSet (first table) or DataView.</summary>
    public class UltraGrid : Control
    {
        public object DataSource;
        public UltraGridLayout DisplayLayout { get; } = new UltraGridLayout();
        public Selected Selected { get; } = new Selected();
        public RowsCollection Rows { get { return new RowsCollection(this); } }

        internal DataView View
        {
            get
            {
                if (DataSource is DataSet) return ((DataSet)DataSource).Tables[0].DefaultView;
                if (DataSource is DataTable) return ((DataTable)DataSource).DefaultView;
                return DataSource as DataView;
            }
        }
    }

    public class UltraGridRow
    {
        public DataRowView ListObject;
    }

    public class RowsCollection
    {
        private readonly UltraGrid _grid;
        internal RowsCollection(UltraGrid grid) { _grid = grid; }

        private IEnumerable<DataRowView> Views
        {
            get { return _grid.View == null ? Enumerable.Empty<DataRowView>() : _grid.View.Cast<DataRowView>(); }
        }

        /// <summary>Every row of the grid, as an UltraGridRow[] typed object[].</summary>
        public object[] All
        {
            get { return Views.Select(v => new UltraGridRow { ListObject = v }).ToArray(); }
        }

        /// <summary>The rows whose values match every filter of the first band.</summary>
        public int FilteredInRowCount
        {
            get
            {
                ColumnFiltersCollection filters = _grid.DisplayLayout.Bands[0].ColumnFilters;
                return Views.Count(v => filters.All(f => v[f.Key].ToString() == f.Value.ToString()));
            }
        }
    }

    public class UltraGridLayout
    {
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public UltraGridBand[] Bands { get; } = { new UltraGridBand() };
    }

    public class UltraGridOverride
    {
        public SummaryDisplayAreas SummaryDisplayArea;
        public FilterUIType FilterUIType;
    }

    public class UltraGridBand
    {
        public ColumnFiltersCollection ColumnFilters { get; } = new ColumnFiltersCollection();
    }

    /// <summary>The filters of a band: column key to the value that a row must hold to stay filtered in.</summary>
    public class ColumnFiltersCollection : Dictionary<string, object>
    {
        public void ClearAllFilters() { Clear(); }
    }

    public class Selected
    {
        public List<UltraGridRow> Rows { get; } = new List<UltraGridRow>();
    }
}
