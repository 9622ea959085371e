/*
 * Declares the JSON-over-HTTP WCF contract of the Galdator service. Every operation is a POST
 * whose UriTemplate equals its method name, with JSON request and response and the Wrapped body
 * style, so each parameter and each result travels under a named JSON property. Most regions
 * follow one pattern: a pvgMaj… call posts a list of the entity and gets one instance back, while
 * pvgListe… and …Combo calls post a list of clsObjetEnvoiListe and get a list of the entity back.
 * A few calls break the pattern by posting the entity type itself to get a list, or by taking a
 * file name, a file object or nothing. The interface fixes only routes and payload shapes; what
 * each call reads or writes is decided by the class that implements it.
 */
using Galdator.DTO;
using Galdator.DTO.Common;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;

namespace Galdator.WCF
{
    /// <summary>
    /// Only members that also carry [OperationContract] are exposed. WCF refuses to open the host
    /// if two operations share the same UriTemplate and HTTP method, so a new route must not reuse
    /// an existing name.
    /// </summary>
    [ServiceContract]
    public interface IGaldatorServices
    {
        #region Etablissement
        /// <summary>
        /// Wire shape, traced once for the whole contract: the client posts {"Objets":[{...}]} to
        /// &lt;base address&gt;/pvgMajEtablissement and receives
        /// {"pvgMajEtablissementResult":{...}}. The Wrapped style names the request property after
        /// the parameter and the response property after the method plus "Result", so renaming
        /// either one breaks existing clients.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajEtablissement"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsEtablissement pvgMajEtablissement(List<clsEtablissement> Objets);
        /// <summary>
        /// Posts the shared clsObjetEnvoiListe carrier, not clsEtablissement, so callers build that
        /// type for every list request. The reply is a JSON array under
        /// pvgListeEtablissementResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeEtablissement"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEtablissement> pvgListeEtablissement(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Same request and response types as pvgListeEtablissement but on its own route. Any
        /// difference between the two results comes from the implementation, not from the contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeEtablissementCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEtablissement> pvgListeEtablissementCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region ANTENNE
        /// <summary>
        /// Posts a list of clsAntenne under "Objets" and returns a single clsAntenne, not a list. A
        /// caller that sends several items gets back only one object under pvgMajAntenneResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajAntenne"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsAntenne pvgMajAntenne(List<clsAntenne> Objets);
        /// <summary>
        /// Returns a JSON array of clsAntenne. Because the response is wrapped, clients must read
        /// the array from pvgListeAntenneResult rather than from the body root.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeAntenne"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAntenne> pvgListeAntenne(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Shares its request type and return type with pvgListeAntenne. Only the route,
        /// pvgListeAntenneCombo, tells the implementation which variant is wanted.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeAntenneCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAntenne> pvgListeAntenneCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region EXERCICE
        /// <summary>
        /// Takes a list of clsExercice and returns one clsExercice under pvgMajExerciceResult. The
        /// JSON member names inside each item follow the data contract of clsExercice, which this
        /// interface does not define.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajExercice"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsExercice pvgMajExercice(List<clsExercice> Objets);
        /// <summary>
        /// Posts {"Objets":[...]} built from clsObjetEnvoiListe and receives an array of
        /// clsExercice.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeExercice"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExercice> pvgListeExercice(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Same signature as pvgListeExercice on a separate route, so the two can change
        /// independently on the server without touching clients of the other.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeExerciceCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExercice> pvgListeExerciceCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region JOURNEETRAVAIL

        /// <summary>
        /// The entity class is clsJourneetravail (lower-case "t") while routes spell
        /// JourneeTravail. Keep both spellings exactly as they are, since the route is a literal
        /// string and the type name is a compiled reference.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajJourneeTravail"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsJourneetravail pvgMajJourneeTravail(List<clsJourneetravail> Objets);
        /// <summary>
        /// Returns a list of clsJourneetravail for a clsObjetEnvoiListe request, using the common
        /// list pattern.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeJourneeTravail"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsJourneetravail> pvgListeJourneeTravail(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsJourneetravail; the request and response shapes are identical to
        /// pvgListeJourneeTravail.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeJourneeTravailCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsJourneetravail> pvgListeJourneeTravailCombo(List<clsObjetEnvoiListe> Objets);

        #endregion

        #region AGENT
        /// <summary>
        /// Posts a list of clsAgent and returns one clsAgent. The response property is
        /// pvgMajAgentResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajAgent"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsAgent pvgMajAgent(List<clsAgent> Objets);
        /// <summary>
        /// Lists clsAgent from a clsObjetEnvoiListe request. The JSON array arrives under
        /// pvgListeAgentResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeAgent"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAgent> pvgListeAgent(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo route for clsAgent with the same parameter and return types as the plain list.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeAgentCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAgent> pvgListeAgentCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Acteur
        /// <summary>
        /// Posts a list of clsActeur and returns one clsActeur under pvgMajActeurResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajActeur"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsActeur pvgMajActeur(List<clsActeur> Objets);
        /// <summary>
        /// Lists clsActeur using the shared clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeActeur"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsActeur> pvgListeActeur(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Unlike the other clsActeur lists, the request is a List&lt;clsActeur&gt;: clients post
        /// actor objects under "Objets" and the implementation reads its criteria from their
        /// fields. A client that sends clsObjetEnvoiListe here would have its properties bound to
        /// clsActeur members instead.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgListeActeurSelonNatureTiers"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsActeur> pvgListeActeurSelonNatureTiers(List<clsActeur> Objets);
        /// <summary>
        /// Combo route for clsActeur that returns to the clsObjetEnvoiListe request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeActeurCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsActeur> pvgListeActeurCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Comptecollectif
        /// <summary>
        /// Posts a list of clsComptecollectif and returns one instance. Class name and route differ
        /// in case (Comptecollectif against CompteCollectif); only the route string is visible to
        /// HTTP clients.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajCompteCollectif"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsComptecollectif pvgMajCompteCollectif(List<clsComptecollectif> Objets);
        /// <summary>
        /// Lists clsComptecollectif. The reply array sits under pvgListeCompteCollectifResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeCompteCollectif"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsComptecollectif> pvgListeCompteCollectif(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsComptecollectif with identical shapes to the plain list.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeCompteCollectifCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsComptecollectif> pvgListeCompteCollectifCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Compte
        /// <summary>
        /// Posts a list of clsCompte and returns one clsCompte under pvgMajCompteResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajCompte"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCompte pvgMajCompte(List<clsCompte> Objets);
        /// <summary>
        /// Lists clsCompte from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeCompte"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompte> pvgListeCompte(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo route for clsCompte, same types as pvgListeCompte.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeCompteCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompte> pvgListeCompteCombo(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// A second combo for clsCompte. Unlike pvgListeActeurSelonNatureTiers it keeps
        /// clsObjetEnvoiListe as the request, so its criteria come from that carrier type, not from
        /// a clsCompte.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeCompteComboSelonNatureTiers"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompte> pvgListeCompteComboSelonNatureTiers(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Typedocument
        /// <summary>
        /// The route says TypeDocument while the entity is clsPartypedocument. A list of that type
        /// goes in and one instance comes back under pvgMajTypeDocumentResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajTypeDocument"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPartypedocument pvgMajTypeDocument(List<clsPartypedocument> Objets);
        /// <summary>
        /// Lists clsPartypedocument using the standard clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeDocument"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypedocument> pvgListeTypeDocument(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsPartypedocument with the same signature as its plain list.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgListeTypeDocumentCombo"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypedocument> pvgListeTypeDocumentCombo(List<clsObjetEnvoiListe> Objets);

        #endregion

        #region Pardocument
        /// <summary>
        /// The route pvgMajDocument works on clsPardocument, a different type from
        /// clsPartypedocument above, so the two Maj routes must not be confused by clients.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajDocument"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPardocument pvgMajDocument(List<clsPardocument> Objets);
        /// <summary>
        /// Lists clsPardocument. The response is an array under pvgListeDocumentResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeDocument"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPardocument> pvgListeDocument(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo route for clsPardocument, same request and response types as pvgListeDocument.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeDocumentCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPardocument> pvgListeDocumentCombo(List<clsObjetEnvoiListe> Objets);

        #endregion

        #region Parlocalite
        /// <summary>
        /// Posts a list of clsParlocalite and returns one instance. The route drops the "Par"
        /// prefix of the class name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajLocalite"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsParlocalite pvgMajLocalite(List<clsParlocalite> Objets);
        /// <summary>
        /// Lists clsParlocalite from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeLocalite"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParlocalite> pvgListeLocalite(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsParlocalite.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeLocaliteCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParlocalite> pvgListeLocaliteCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Natureacteur
        /// <summary>
        /// Posts a list of clsParnatureacteur and returns one instance under
        /// pvgMajNatureActeurResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajNatureActeur"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsParnatureacteur pvgMajNatureActeur(List<clsParnatureacteur> Objets);
        /// <summary>
        /// Lists clsParnatureacteur from the shared request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeNatureActeur"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParnatureacteur> pvgListeNatureActeur(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// First of two combo routes for clsParnatureacteur; both post clsObjetEnvoiListe.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeNatureActeurCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParnatureacteur> pvgListeNatureActeurCombo(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Second combo for clsParnatureacteur on its own route, with the same signature as
        /// pvgListeNatureActeurCombo. The implementation alone separates the two, so clients must
        /// pick the route rather than a flag.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeNatureActeurComboSelonNature"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParnatureacteur> pvgListeNatureActeurComboSelonNature(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Natureproduit
        /// <summary>
        /// Posts a list of clsParnatureproduit and returns one instance.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajNatureProduit"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsParnatureproduit pvgMajNatureProduit(List<clsParnatureproduit> Objets);
        /// <summary>
        /// Lists clsParnatureproduit using clsObjetEnvoiListe.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeNatureProduit"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParnatureproduit> pvgListeNatureProduit(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo route for clsParnatureproduit with shapes identical to the plain list.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeNatureProduitCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParnatureproduit> pvgListeNatureProduitCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Parstatutdocuments
        /// <summary>
        /// The entity class is plural (clsParstatutdocuments) while the route is singular
        /// (StatutDocument). A list goes in and one instance comes back.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajStatutDocument"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsParstatutdocuments pvgMajStatutDocument(List<clsParstatutdocuments> Objets);
        /// <summary>
        /// Lists clsParstatutdocuments. The array arrives under pvgListeStatutDocumentResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeStatutDocument"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParstatutdocuments> pvgListeStatutDocument(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsParstatutdocuments.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeStatutDocumentCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParstatutdocuments> pvgListeStatutDocumentCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region TypeActeur
        /// <summary>
        /// Posts a list of clsPartypeacteur and returns one instance under pvgMajTypeActeurResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajTypeActeur"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPartypeacteur pvgMajTypeActeur(List<clsPartypeacteur> Objets);
        /// <summary>
        /// Lists clsPartypeacteur from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeActeur"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypeacteur> pvgListeTypeActeur(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo route for clsPartypeacteur.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeActeurCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypeacteur> pvgListeTypeActeurCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Partypecompteutilisateur
        /// <summary>
        /// Posts a list of clsPartypecompteutilisateur and returns one. This entity is separate
        /// from clsCompteutilisateur, which has its own routes further down.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajTypeCompteUtilisateur"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPartypecompteutilisateur pvgMajTypeCompteUtilisateur(List<clsPartypecompteutilisateur> Objets);
        /// <summary>
        /// Lists clsPartypecompteutilisateur using the shared request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeCompteUtilisateur"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypecompteutilisateur> pvgListeTypeCompteUtilisateur(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsPartypecompteutilisateur.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeCompteUtilisateurCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypecompteutilisateur> pvgListeTypeCompteUtilisateurCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region TypeLot
        /// <summary>
        /// Posts a list of clsPartypelot and returns one instance under pvgMajTypeLotResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajTypeLot"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPartypelot pvgMajTypeLot(List<clsPartypelot> Objets);
        /// <summary>
        /// Lists clsPartypelot from clsObjetEnvoiListe.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeLot"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypelot> pvgListeTypeLot(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo route for clsPartypelot with identical shapes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeLotCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypelot> pvgListeTypeLotCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Partypeproduit
        /// <summary>
        /// Posts a list of clsPartypeproduit and returns one instance.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajTypeProduit"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPartypeproduit pvgMajTypeProduit(List<clsPartypeproduit> Objets);
        /// <summary>
        /// Lists clsPartypeproduit using the standard request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeProduit"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypeproduit> pvgListeTypeProduit(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsPartypeproduit.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgListeTypeProduitCombo"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypeproduit> pvgListeTypeProduitCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Produits
        /// <summary>
        /// The entity class is plural (clsProduits) while the route is singular. A list goes in and
        /// one clsProduits comes back under pvgMajProduitResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajProduit"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsProduits pvgMajProduit(List<clsProduits> Objets);
        /// <summary>
        /// Lists clsProduits from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeProduit"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsProduits> pvgListeProduit(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Another clsProduits list on its own route with the same parameter type. Whatever selects
        /// by product type has to be carried inside clsObjetEnvoiListe, because the signature
        /// offers nothing else.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeProduitSelonTypeProduit"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsProduits> pvgListeProduitSelonTypeProduit(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsProduits, third route returning List&lt;clsProduits&gt; from the same
        /// request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgListeProduitCombo"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsProduits> pvgListeProduitCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Sitedocument
        /// <summary>
        /// Posts a list of clsSitedocument and returns one instance.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajSiteDocument"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSitedocument pvgMajSiteDocument(List<clsSitedocument> Objets);
        /// <summary>
        /// Lists clsSitedocument. The array is under pvgListeSiteDocumentResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeSiteDocument"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSitedocument> pvgListeSiteDocument(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsSitedocument.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgListeSiteDocumentCombo"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSitedocument> pvgListeSiteDocumentCombo(List<clsObjetEnvoiListe> Objets);
        #endregion
        #region Services
        /// <summary>
        /// The only route for clsServices in this contract: a combo list with no matching Maj or
        /// plain list route.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                      , RequestFormat = WebMessageFormat.Json
                      , UriTemplate = "pvgListeServiceCombo"
                      , ResponseFormat = WebMessageFormat.Json
                      , BodyStyle = WebMessageBodyStyle.Wrapped)]

        List<clsServices> pvgListeServiceCombo(List<clsObjetEnvoiListe> Objets);
        #endregion
        #region PROFIL
        /// <summary>
        /// The only route for clsProfilutilisateur, again a combo list with no Maj route, so
        /// profiles cannot be written through this interface.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                      , RequestFormat = WebMessageFormat.Json
                      , UriTemplate = "pvgListeProfilCombo"
                      , ResponseFormat = WebMessageFormat.Json
                      , BodyStyle = WebMessageBodyStyle.Wrapped)]

        List<clsProfilutilisateur> pvgListeProfilCombo(List<clsObjetEnvoiListe> Objets);
        #endregion
        #region Documentouverturedossierclient
        /// <summary>
        /// Posts a list of clsDocumentouverturedossierclientprincipal and returns one instance. The
        /// long class name appears in both the parameter and return type, so renaming it touches
        /// both.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajOuvertureDossierClientPrincipal"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsDocumentouverturedossierclientprincipal pvgMajOuvertureDossierClientPrincipal(List<clsDocumentouverturedossierclientprincipal> Objets);
        /// <summary>
        /// Lists clsDocumentouverturedossierclientprincipal from the shared request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeOuvertureDossierClientPrincipal"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsDocumentouverturedossierclientprincipal> pvgListeOuvertureDossierClientPrincipal(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Works on clsDocumentouverturedossierclient, a separate type from the "principal" class
        /// above; each has its own Maj and Liste routes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajOuvertureDossierClient"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsDocumentouverturedossierclient pvgMajOuvertureDossierClient(List<clsDocumentouverturedossierclient> Objets);
        /// <summary>
        /// Lists clsDocumentouverturedossierclient using clsObjetEnvoiListe.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeOuvertureDossierClient"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsDocumentouverturedossierclient> pvgListeOuvertureDossierClient(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Posts principal objects themselves under "Objets", not clsObjetEnvoiListe, and gets a
        /// list of the same type back. The JSON reply is an array under
        /// pvgChargerDansDataSetDossierClientsResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgChargerDansDataSetDossierClients"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsDocumentouverturedossierclientprincipal> pvgChargerDansDataSetDossierClients(List<clsDocumentouverturedossierclientprincipal> Objets);
        #endregion


        #region Parsite
        /// <summary>
        /// Posts a list of clsParsite and returns one instance under pvgMajSiteResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajSite"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsParsite pvgMajSite(List<clsParsite> Objets);

        /// <summary>
        /// Lists clsParsite from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeSite"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParsite> pvgListeSite(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo variant for clsParsite.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeSiteCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParsite> pvgListeSiteCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Ilot
        /// <summary>
        /// Posts a list of clsIlot and returns one clsIlot.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajIlot"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsIlot pvgMajIlot(List<clsIlot> Objets);

        /// <summary>
        /// Has the same signature as pvgMajIlot, a list of clsIlot in and one out, on a separate
        /// route. The two can be told apart only by URL, so clients must call the right one.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgGenererIlot"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsIlot pvgGenererIlot(List<clsIlot> Objets);

        /// <summary>
        /// Lists clsIlot using the shared request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeIlot"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsIlot> pvgListeIlot(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsIlot.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeIlotCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsIlot> pvgListeIlotCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Lot
        /// <summary>
        /// Posts a list of clsLot and returns one clsLot under pvgMajLotResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajLot"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsLot pvgMajLot(List<clsLot> Objets);

        /// <summary>
        /// Matches pvgMajLot in shape (list of clsLot in, one out) but is a distinct route,
        /// mirroring the Ilot pair above.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgGenererLot"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsLot pvgGenererLot(List<clsLot> Objets);

        /// <summary>
        /// Lists clsLot from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeLot"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsLot> pvgListeLot(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Takes List&lt;clsLot&gt; rather than clsObjetEnvoiListe, so criteria travel inside lot
        /// objects; the reply is an array of clsLot under pvgListeLotVenteResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgListeLotVente"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsLot> pvgListeLotVente(List<clsLot> Objets);


        /// <summary>
        /// Combo variant for clsLot using the standard request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeLotCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsLot> pvgListeLotCombo(List<clsObjetEnvoiListe> Objets);


        #endregion

        #region TOKEN
        /// <summary>
        /// Posts a list of clsToken and returns one clsToken. Like every route here it is
        /// POST-only, so a GET to the same URL will not match.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajToken"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsToken pvgMajToken(List<clsToken> Objets);
        /// <summary>
        /// Lists clsToken from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeToken"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsToken> pvgListeToken(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo route for clsToken.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTokenCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsToken> pvgListeTokenCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region TabReferences
        #region MODEREGLEMENT
        /// <summary>
        /// Posts a list of clsParmodereglement and returns one instance under
        /// pvgMajModeReglementResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajModeReglement"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsParmodereglement pvgMajModeReglement(List<clsParmodereglement> Objets);
        /// <summary>
        /// Lists clsParmodereglement using the shared request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeModeReglement"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParmodereglement> pvgListeModeReglement(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsParmodereglement.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeModeReglementCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParmodereglement> pvgListeModeReglementCombo(List<clsObjetEnvoiListe> Objets);
        #endregion
        #region TYPESCHEMACOMPTABLE
        /// <summary>
        /// The class is spelled clsPartypeschamacomptable ("schama") while the route says Schema;
        /// both strings must be kept as they are. A list goes in and one instance comes back.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajTypeSchemaComptable"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPartypeschamacomptable pvgMajTypeSchemaComptable(List<clsPartypeschamacomptable> Objets);
        /// <summary>
        /// Lists clsPartypeschamacomptable from clsObjetEnvoiListe.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeSchemaComptable"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypeschamacomptable> pvgListeTypeSchemaComptable(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo route for clsPartypeschamacomptable.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeTypeSchemaComptableCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypeschamacomptable> pvgListeTypeSchemaComptableCombo(List<clsObjetEnvoiListe> Objets);
        #endregion
        #region SCHEMAFAMILLECOMPTABLESELONNATURE
        /// <summary>
        /// The only route for clsParschamacomptablefamille: a list call with no Maj counterpart in
        /// this contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeSchemaFamilleComptableSelonNature"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParschamacomptablefamille> pvgListeSchemaFamilleComptableSelonNature(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region SCHEMACOMPTABLE
        /// <summary>
        /// Posts a list of clsParschamacomptable and returns one instance.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajSchemaComptable"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsParschamacomptable pvgMajSchemaComptable(List<clsParschamacomptable> Objets);
        /// <summary>
        /// Lists clsParschamacomptable using the standard request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeSchemaComptable"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParschamacomptable> pvgListeSchemaComptable(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// A second clsParschamacomptable list on its own route, with the same parameter type as
        /// pvgListeSchemaComptable.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeSchemaComptableSelonFamille"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParschamacomptable> pvgListeSchemaComptableSelonFamille(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsParschamacomptable, the third route returning that list type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeSchemaComptableCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParschamacomptable> pvgListeSchemaComptableCombo(List<clsObjetEnvoiListe> Objets);
        #endregion
        #region BalanceStock
        /// <summary>
        /// Posts a list of clsBalancestock and returns one instance under pvgMajBalanceStockResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajBalanceStock"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsBalancestock pvgMajBalanceStock(List<clsBalancestock> Objets);
        /// <summary>
        /// Lists clsBalancestock from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeBalanceStock"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsBalancestock> pvgListeBalanceStock(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo route for clsBalancestock.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeBalanceStockCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsBalancestock> pvgListeBalanceStockCombo(List<clsObjetEnvoiListe> Objets);
        #endregion
        #endregion

        #region Utilisateur
        /// <summary>
        /// Posts a list of clsCompteutilisateur and returns one instance.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajCompteUtilisateur"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCompteutilisateur pvgMajCompteUtilisateur(List<clsCompteutilisateur> Objets);
        /// <summary>
        /// Lists clsCompteutilisateur using the shared request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeCompteUtilisateur"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompteutilisateur> pvgListeCompteUtilisateur(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Login posts clsObjetEnvoiListe, not a credentials class, and returns a list of
        /// clsCompteutilisateur, not a single account or flag. Clients must read the array under
        /// pvgLoginResult and apply their own rule for an empty array.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgLogin"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompteutilisateur> pvgLogin(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Combo variant for clsCompteutilisateur.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgListeCompteUtilisateurCombo"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompteutilisateur> pvgListeCompteUtilisateurCombo(List<clsObjetEnvoiListe> Objets);
        #endregion

        #region Facturation
        /// <summary>
        /// Posts a list of clsFacturation and returns one instance under pvgMajFacturationResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgMajFacturation"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsFacturation pvgMajFacturation(List<clsFacturation> Objets);
        /// <summary>
        /// Lists clsFacturation from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeFacturation"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsFacturation> pvgListeFacturation(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// The route and method are spelled pvgFacturatipnListe; clients must post to that exact
        /// string, since the UriTemplate match is literal.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgFacturatipnListe"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsFacturation> pvgFacturatipnListe(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Another clsFacturation list with the standard request type, on the route
        /// pvgSituationFacturationParsite.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgSituationFacturationParsite"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsFacturation> pvgSituationFacturationParsite(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Takes and returns clsFacturationreglementdetail, a type separate from clsFacturation. A
        /// list goes in and one detail object comes back under pvgReglementFactureResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgReglementFacture"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsFacturationreglementdetail pvgReglementFacture(List<clsFacturationreglementdetail> Objets);
        /// <summary>
        /// Combo variant returning List&lt;clsFacturation&gt;.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeFacturationCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsFacturation> pvgListeFacturationCombo(List<clsObjetEnvoiListe> Objets);
        /// <summary>
        /// Same signature as pvgReglementFacture (list of clsFacturationreglementdetail in, one
        /// out) on its own route; the URL alone decides which operation runs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgExtourne"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsFacturationreglementdetail pvgExtourne(List<clsFacturationreglementdetail> Objets);
        #endregion

        #region Motdepasseoublier
        /// <summary>
        /// Both the request and the response are List&lt;clsMotdepasseoublier&gt;, so the client
        /// posts objects of that type under "Objets" and reads an array back under
        /// pvgForgotPasswordResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgForgotPassword"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMotdepasseoublier> pvgForgotPassword(List<clsMotdepasseoublier> Objets);
        #endregion

        #region Wizare
        /// <summary>
        /// The entity is clsEtapewizaredetail while routes say Wizare; a list goes in and one
        /// instance comes back.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                  , RequestFormat = WebMessageFormat.Json
                  , UriTemplate = "pvgMajWizare"
                  , ResponseFormat = WebMessageFormat.Json
                  , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsEtapewizaredetail pvgMajWizare(List<clsEtapewizaredetail> Objets);
        /// <summary>
        /// Lists clsEtapewizaredetail from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeWizare"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEtapewizaredetail> pvgListeWizare(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo variant for clsEtapewizaredetail.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgListeWizareCombo"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEtapewizaredetail> pvgListeWizareCombo(List<clsObjetEnvoiListe> Objets);
        #endregion


        #region UPLOAD
        /// <summary>
        /// The only parameter is a string, so the wrapped body is {"NOMFICHIER":"..."}; with a void
        /// return the client gets no result property to read.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgUPloadFile"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        void pvgUPloadFile(String NOMFICHIER);
        /// <summary>
        /// Declares no parameter and no return value, so the JSON body binds to nothing; any data
        /// this call uses must come through the implementation's own access to the request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgUPloadFile1"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        void pvgUPloadFile1();
        /// <summary>
        /// Posts {"FileName":"..."} and returns a plain string under pvgDownloadFile1Result, the
        /// one place in the contract where the result is not a DTO or a list of DTOs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgDownloadFile1"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        string pvgDownloadFile1(string FileName);

        /// <summary>
        /// Takes no parameter yet returns a clsEtapewizaredetail, so the response still carries an
        /// object under pvgUPloadFile3Result even though nothing is bound from the request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgUPloadFile3"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsEtapewizaredetail pvgUPloadFile3();

        /// <summary>
        /// Its parameter type, HttpPostedFileBase, comes from System.Web, which is the reason that
        /// namespace is imported here; the wrapped body property is named "file".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST"
                   , RequestFormat = WebMessageFormat.Json
                   , UriTemplate = "pvgUPloadFile2"
                   , ResponseFormat = WebMessageFormat.Json
                   , BodyStyle = WebMessageBodyStyle.Wrapped)]

        void pvgUPloadFile2(HttpPostedFileBase file);
        #endregion
    }
}
