/*
 * Reads user profiles from PROFILUTILISATEUR as code and label pairs ordered by code. The result
 * is limited to one profile when OE_PARAM[0] holds a code, and covers all profiles when that entry
 * is empty or missing.
 */
using System.Data;
using Galdator.BOJ;
using Galdator.WSTOOLS;

namespace Galdator.WSBLL
{
    public class clsProfilutilisateurWSBLL
    {
        // OE_PARAM: [0] PO_CODEPROFIL
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgChargerDansDataSet("SELECT PO_CODEPROFIL, PO_LIBELLEPROFIL FROM PROFILUTILISATEUR WHERE (@PO_CODEPROFIL = '' OR PO_CODEPROFIL = @PO_CODEPROFIL) ORDER BY PO_CODEPROFIL",
                "@PO_CODEPROFIL", clsDonnee.pvgParametre(clsObjetEnvoi.OE_PARAM, 0));
        }
    }
}
