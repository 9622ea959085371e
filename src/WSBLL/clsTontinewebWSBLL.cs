/*
 * Declares an empty class in the WSBLL namespace, with no members.
 */
namespace Galdator.WSBLL
{
    public class clsTontinewebWSBLL
    {
    }
}
