using System;
using System.Web;

namespace Galdator.WCF
{
    public class Global : HttpApplication
    {
        /// <summary>
        /// A multipart POST (pvgUPloadFile3, pvgUPloadFile1, pvgUPloadFile2) hands its form fields and
        /// its first file to clsDeclaration, which the operation reads when it runs after this.
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            HttpRequest vlRequete = HttpContext.Current.Request;
            bool vlFormulaire = vlRequete.ContentType != null && vlRequete.ContentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase);
            clsDeclaration.SI_CODESITE = vlFormulaire ? vlRequete.Form.GetValues("SI_CODESITE") : null;
            clsDeclaration.ET_CODEWIZARE = vlFormulaire ? vlRequete.Form.GetValues("ET_CODEWIZARE") : null;
            clsDeclaration.AG_CODEAGENT = vlFormulaire ? vlRequete.Form.GetValues("AG_CODEAGENT") : null;
            clsDeclaration.ED_DATESAISIE = vlFormulaire ? vlRequete.Form.GetValues("ED_DATESAISIE") : null;
            clsDeclaration.ED_AVIS = vlFormulaire ? vlRequete.Form.GetValues("ED_AVIS") : null;
            clsDeclaration.ED_MONTANT = vlFormulaire ? vlRequete.Form.GetValues("ED_MONTANT") : null;
            clsDeclaration.DOCUMENT_FICHIER = vlFormulaire && vlRequete.Files.Count > 0 ? new HttpPostedFileWrapper(vlRequete.Files[0]) : null;
            // Mono's WCF cannot bind a multipart body to the HttpPostedFileBase parameter of
            // pvgUPloadFile2 (clsErreurRequete answers it 400), so that route is run here.
            if (vlFormulaire && vlRequete.Path.EndsWith("/pvgUPloadFile2", StringComparison.OrdinalIgnoreCase))
            {
                new GaldatorServices().pvgUPloadFile2(clsDeclaration.DOCUMENT_FICHIER);
                Response.ContentType = "application/json";
                Response.Write("{}");
                CompleteRequest();
            }
        }
    }
}
