/*
 * Declares an empty class Core with only a parameterless constructor.
 */
namespace OBVOVO.EZVTransfer.Core
{
   public class Core
   {
      public Core()
      {
      }
   }
}
