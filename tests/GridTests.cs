/*
 * Checks StaticDBStruct's value list and table pair, and the SaleClientCommon grid helpers, on an
 * UltraGrid bound to a two-row DataTable.
 */
using System.Data;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Core.Weldatia.SaleCommon.Tests
{
    public class GridTests
    {
        [Fact]
        public void StaticDBStruct_KeepsItemsAndRowsAndClearsBoth()
        {
            StaticDBStruct db = new StaticDBStruct();
            db.GetValueListDB.ValueListItems.Add("1", "甲");
            db.GetDataTableDB.Rows.Add("1", "甲");

            // DataTableDB hands out a copy: renaming and adding rows on it leaves the held table
            // with its one original row.
            DataTable copy = db.DataTableDB;
            copy.Rows[0]["NAME_"] = "乙";
            copy.Rows.Add("2", "丙");
            Assert.Equal("甲", db.GetDataTableDB.Rows[0]["NAME_"]);
            Assert.Single(db.GetDataTableDB.Rows);

            // Reading ValueListDB returns the held list itself and disposes its Appearances, which
            // the next assertion checks.
            Assert.Same(db.GetValueListDB, db.ValueListDB);
            Assert.True(db.GetValueListDB.Appearances.Disposed);

            db.Clear();
            Assert.Empty(db.GetValueListDB.ValueListItems);
            Assert.Empty(db.GetDataTableDB.Rows);
        }

        [Fact]
        public void GridHelpers_SummaryFilterAndSelection()
        {
            SaleClientCommon common = new SaleClientCommon();
            DataTable dt = new DataTable();
            dt.Columns.Add("NAME_");
            dt.Rows.Add("甲");
            dt.Rows.Add("乙");
            UltraGrid grid = new UltraGrid { DataSource = dt };
            ColumnFiltersCollection filters = grid.DisplayLayout.Bands[0].ColumnFilters;

            // One row matches, so SetSummaryArea shows summaries at the bottom and in group-by
            // rows; a filter that keeps no row turns them off.
            filters["NAME_"] = "乙";
            common.SetSummaryArea(grid);
            Assert.Equal(SummaryDisplayAreas.BottomFixed | SummaryDisplayAreas.InGroupByRows, grid.DisplayLayout.Override.SummaryDisplayArea);
            filters["NAME_"] = "丙";
            common.SetSummaryArea(grid);
            Assert.Equal(SummaryDisplayAreas.None, grid.DisplayLayout.Override.SummaryDisplayArea);

            // Turning filter icons on keeps the existing filters; turning them off clears all of
            // them.
            common.SetFilterUIType(grid, true);
            Assert.Equal(FilterUIType.HeaderIcons, grid.DisplayLayout.Override.FilterUIType);
            Assert.Single(filters);
            common.SetFilterUIType(grid, false);
            Assert.Equal(FilterUIType.Default, grid.DisplayLayout.Override.FilterUIType);
            Assert.Empty(filters);

            // Selecting adds every row, two here; deselecting empties the selection.
            common.SetAllRowSelected(grid, true);
            Assert.Equal(2, grid.Selected.Rows.Count);
            common.SetAllRowSelected(grid, false);
            Assert.Empty(grid.Selected.Rows);
        }
    }
}
