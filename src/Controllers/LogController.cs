/*
 * Declares LogController, a class with no members at all.
 */
namespace Galdator.WCF.Controllers
{
    public class LogController
    {
    }
}
