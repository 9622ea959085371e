using System.Web;

namespace Galdator.WCF
{
    /// <summary>
    /// Fields of the multipart form posted to pvgUPloadFile3, pvgUPloadFile1 and pvgUPloadFile2,
    /// filled by Application_BeginRequest in Global.asax before the operation runs.
    /// </summary>
    public static class clsDeclaration
    {
        public static string[] SI_CODESITE;
        public static string[] ET_CODEWIZARE;
        public static string[] AG_CODEAGENT;
        public static string[] ED_DATESAISIE;
        public static string[] ED_AVIS;
        public static string[] ED_MONTANT;
        public static HttpPostedFileBase DOCUMENT_FICHIER;
    }
}
