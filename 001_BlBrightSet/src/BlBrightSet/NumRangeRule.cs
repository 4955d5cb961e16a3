/*
 * Validation rule that accepts text only when it parses as an integer within Min to Max inclusive;
 * both bounds default to 0, so a rule left unconfigured accepts only zero.
 */
namespace BlBrightSet
{
    using System.Linq;
    using System.Windows.Controls;

    /// <summary>
    /// 数字を入力した時に下限、上限チェックをするルール
    /// </summary>
    internal class NumRangeRule : ValidationRule
    {
        /// <summary>
        /// 最小値
        /// </summary>
        private int min;

        /// <summary>
        /// 最大値
        /// </summary>
        private int max;

        #region プロパティ

        /// <summary>
        /// 最小値を取得、設定する
        /// </summary>
        internal int Min
        {
            get
            {
                return this.min;
            }

            set
            {
                this.min = value;
            }
        }

        /// <summary>
        /// 最大値を取得、設定する
        /// </summary>
        internal int Max
        {
            get
            {
                return this.max;
            }

            set
            {
                this.max = value;
            }
        }

        #endregion

        /// <summary>
        /// 有効性を評価する
        /// </summary>
        /// <param name="value">評価対象</param>
        /// <param name="cultureInfo">カルチャー情報</param>
        /// <returns>成功したらtrue、失敗したらfalse</returns>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            int num = 0;
            // value must be a string or null; any other type makes this cast throw.
            string strValue = (string)value;
            bool convertSucceeded = false;

            // Parses with int.TryParse's default integer style, not the cultureInfo argument, so
            // text such as "1.5" or "abc" fails.
            if (false == string.IsNullOrEmpty(strValue) && int.TryParse(strValue, out num) == true)
            {
                convertSucceeded = true;
            }

            if (false == convertSucceeded)
            {
                return new ValidationResult(false, null);
            }

            // Both bounds are inclusive: with Min 0 and Max 100, "0" and "100" pass while "-1" and
            // "101" fail; no error content is attached either way.
            if (num < this.Min || num > this.Max)
            {
                return new ValidationResult(false, null);
            }
            else
            {
                return new ValidationResult(true, null);
            }
        }
    }
}
