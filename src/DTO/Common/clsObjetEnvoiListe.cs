/*
 * Wraps a clsObjetEnvoi together with a separate OE_PARAM array, independent of the array inside
 * it.
 */
namespace Galdator.DTO.Common
{
    public class clsObjetEnvoiListe
    {
        public Galdator.BOJ.clsObjetEnvoi clsObjetEnvoi { get; set; }
        public string[] OE_PARAM { get; set; }
    }
}
