/*
 * Pins the conversion and validation helpers of SaleClientCommon with fixed inputs and expected
 * outputs; no server or window is involved, only the module's resource set.
 */
using System;
using System.Globalization;
using Xunit;

namespace Core.Weldatia.SaleCommon.Tests
{
    public class ConvertTests
    {
        private readonly SaleClientCommon _common = new SaleClientCommon();

        /// <summary>
        /// Input is in fen: "12345678901" is 123456789.01 yuan; 角 and 分 are always written, a run
        /// of zero digits becomes one 零 ("1000500" gives 壹万零伍元), a leading 壹 before 拾 is dropped
        /// ("1500" gives 拾伍元), and empty gives 零元整.
        /// </summary>
        [Theory]
        [InlineData("12345678901", "壹亿贰仟叁佰肆拾伍万陆仟柒佰捌拾玖元零角壹分")]
        [InlineData("100500000", "壹佰万伍仟元零角零分")]
        [InlineData("1000500", "壹万零伍元零角零分")]
        [InlineData("1500", "拾伍元零角零分")]
        [InlineData("101000", "壹仟零壹拾元零角零分")]
        [InlineData("1000000000", "壹仟万元零角零分")]
        [InlineData("10000000", "拾万元零角零分")]
        [InlineData("", "零元整")]
        public void ConvertNumberToChinese_WritesCapitalsWithUnits(string fen, string expected)
        {
            Assert.Equal(expected, _common.ConvertNumberToChinese(fen));
        }

        [Fact]
        public void NumberChecks()
        {
            // Empty passes, but null throws a NullReferenceException.
            Assert.True(_common.IsNumberOrEmpty(""));
            Assert.True(_common.IsNumberOrEmpty("12.5"));
            Assert.False(_common.IsNumberOrEmpty("12a"));
            Assert.Throws<NullReferenceException>(() => _common.IsNumberOrEmpty(null));

            // A leading minus and a trailing point are accepted, but a digit must come before any
            // point, and a plus sign or an empty string fails.
            Assert.True(_common.IsNumeric("-5"));
            Assert.True(_common.IsNumeric("5."));
            Assert.True(_common.IsNumeric("5.25"));
            Assert.False(_common.IsNumeric(".5"));
            Assert.False(_common.IsNumeric("+5"));
            Assert.False(_common.IsNumeric(""));

            // The first argument is empty in every case, so only the key code decides.
            Assert.True(_common.CheckIsNumKeyCode("", 96));
            Assert.True(_common.CheckIsNumKeyCode("", 105));
            Assert.True(_common.CheckIsNumKeyCode("", 190));
            Assert.False(_common.CheckIsNumKeyCode("", 48));
        }

        [Fact]
        public void FieldValueConversions()
        {
            // Empty, null and DBNull all become a single space, never an empty string.
            Assert.Equal(" ", _common.CheckNullStrForProcArray(null));
            Assert.Equal(" ", _common.CheckNullStrForProcArray(DBNull.Value));
            Assert.Equal(" ", _common.CheckNullStrForProcArray(""));
            Assert.Equal("a", _common.CheckNullStrForProcArray("a"));

            Assert.Equal("1", _common.GetCheckBoxValue(true));
            Assert.Equal("0", _common.GetCheckBoxValue(false));
            Assert.True(_common.SetCheckBoxValue(1));
            Assert.False(_common.SetCheckBoxValue("0"));
            Assert.False(_common.SetCheckBoxValue(null));

            // Null comes back instead of an exception for DBNull, null or non-numeric text; "2.5"
            // comes back as a float.
            Assert.Null(_common.GetNumberOrNull(DBNull.Value));
            Assert.Null(_common.GetNumberOrNull("abc"));
            Assert.Null(_common.GetNumberOrNull(null));
            Assert.Equal(2.5f, _common.GetNumberOrNull("2.5"));

            // GetDecimal falls back to 0 in the same cases.
            Assert.Equal(0m, _common.GetDecimal(null));
            Assert.Equal(0m, _common.GetDecimal(DBNull.Value));
            Assert.Equal(0m, _common.GetDecimal("abc"));
            Assert.Equal(3.25m, _common.GetDecimal("3.25"));

            // An unparsable value gives a fixed default rather than an exception.
            Assert.Equal(new DateTime(2026, 12, 13), _common.ConvertObjectToDateTime("2026-12-13"));
            Assert.Equal(new DateTime(2000, 1, 1), _common.ConvertObjectToDateTime("not a date"));

            Assert.Equal(0, _common.GetIntValueNoNull(null));
            Assert.Equal(0, _common.GetIntValueNoNull(DBNull.Value));
            Assert.Equal(0, _common.GetIntValueNoNull("abc"));
            // 1e20 is outside the int range and gives 0; halves round to the even neighbour, so
            // 2.5 gives 2 and 3.5 gives 4.
            Assert.Equal(0, _common.GetIntValueNoNull(1e20));
            Assert.Equal(2, _common.GetIntValueNoNull(2.5));
            Assert.Equal(4, _common.GetIntValueNoNull(3.5));
        }

        [Fact]
        public void Rm_LoadsTheModuleResources()
        {
            // With createIfNotExists true and tryParents false, a non-null set means resources
            // exist for the invariant culture itself.
            Assert.NotNull(_common.Rm.GetResourceSet(CultureInfo.InvariantCulture, true, false));
        }
    }
}
