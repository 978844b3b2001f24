/*
 * Extension In reports whether a value equals any listed value: 3.In(1, 3) is true.
 */
using System.Linq;

namespace BRALADOR.Common
{
  public static class Ext
  {
    public static bool In<T>(this T val, params T[] values) where T : struct
    {
        return values.Contains(val);
    }
  }
}
