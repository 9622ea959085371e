/*
 * Reads services from SERVICES as code and label pairs ordered by code. OE_PARAM[0] narrows the
 * result to one service, and an empty or missing entry returns every service.
 */
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsServicesWSBLL
    {
        // OE_PARAM: [0] SE_CODESERVICE
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgChargerDansDataSet("SELECT SE_CODESERVICE, SE_LIBELLE FROM SERVICES WHERE (@SE_CODESERVICE = '' OR SE_CODESERVICE = @SE_CODESERVICE) ORDER BY SE_CODESERVICE",
                "@SE_CODESERVICE", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
