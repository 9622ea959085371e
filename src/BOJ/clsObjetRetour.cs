/*
 * Carries the outcome of a call: an OR_BOOLEEN flag together with either a DataSet or a string.
 */
using System.Data;

namespace Galdator.BOJ
{
    public class clsObjetRetour
    {
        public bool OR_BOOLEEN { get; set; }
        public DataSet OR_DATASET { get; set; }
        public string OR_STRING { get; set; }

        /// <summary>
        /// Sets only OR_BOOLEEN and OR_DATASET. OR_STRING keeps its earlier value.
        /// </summary>
        public void SetValue(bool vppBooleen, DataSet vppDataSet, string vppMessage)
        {
            OR_BOOLEEN = vppBooleen;
            OR_DATASET = vppDataSet;
        }

        /// <summary>
        /// Sets only OR_BOOLEEN and OR_STRING. OR_DATASET keeps its earlier value.
        /// </summary>
        public void SetValue(bool vppBooleen, string vppValeur, string vppMessage)
        {
            OR_BOOLEEN = vppBooleen;
            OR_STRING = vppValeur;
        }
    }
}
