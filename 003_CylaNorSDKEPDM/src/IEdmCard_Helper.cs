using EdmLib;

namespace CylaNor.SDK.EPDM
{
    public static class IEdmCard_Helper
    {
        /// <summary>
        /// In case there are RegenerateColumns the width won't be adjusted when they are reinserted.
        /// (?) To mitigate the outcome, ppoData will be set to longData1 = 2 (SizePreferred) to provide the possibility to adjust width afterwards.
        /// </summary>
        /// <param name="ppoData"></param>
        public static void RefreshDataCard(ref EdmCmdData[] ppoData)
        {
            // Each entry is copied, changed and written back; setting the field on the copy alone
            // would leave the array unchanged.
            for (int i = ppoData.Length - 1; i >= 0; i--)
            {
                EdmCmdData data = (EdmCmdData)ppoData.GetValue(i);
                // EdmDataGridViewColumn.Load: "If the user has adjusted the width of a column, then the column's width value will be EdmCard::SizePreferred."
                data.mlLongData1 = 2;
                ppoData.SetValue(data, i);
            }
        }
    }
}
