/*
 * Supplies every icon that the components and the library ask for. Each property builds a new
 * blank 24x24 bitmap on every read, so no two reads share one image, and the host's listing prints
 * 24x24 for every icon.
 */
using System.Drawing;

namespace Parakeet.Properties
{
  /// <summary>
  /// The icons the components and the library show. The art is missing: each is a blank 24x24
  /// placeholder.
  /// </summary>
  internal static class Resources
  {
    /// <summary>
    /// The expression body runs on each get, so every read makes a separate Bitmap; a caller that
    /// changes one leaves later reads untouched.
    /// </summary>
    private static Bitmap Blank => new Bitmap(24, 24);

    /// <summary>
    /// Every named icon forwards to Blank, so all of them have the same size and none differs from
    /// another.
    /// </summary>
    internal static Bitmap BrickTypeJ => Blank;
    internal static Bitmap CeramicCracks => Blank;
    internal static Bitmap ClosestPoint_KDtree => Blank;
    internal static Bitmap CreateTreeBranch => Blank;
    internal static Bitmap FontSelector => Blank;
    internal static Bitmap GenotypeT3 => Blank;
    internal static Bitmap GenotypeT4_5 => Blank;
    internal static Bitmap PG_I => Blank;
    internal static Bitmap PG_II => Blank;
    internal static Bitmap PG_III => Blank;
    internal static Bitmap PG_IV => Blank;
    internal static Bitmap PG_IX => Blank;
    internal static Bitmap PG_V => Blank;
    internal static Bitmap PG_VI => Blank;
    internal static Bitmap PG_VII => Blank;
    internal static Bitmap PG_VIII => Blank;
    internal static Bitmap PG_X => Blank;
    internal static Bitmap PG_XI => Blank;
    internal static Bitmap Parakeet_logo_04_TEST02 => Blank;
    internal static Bitmap T1_A => Blank;
    internal static Bitmap T1_B => Blank;
    internal static Bitmap T2_B => Blank;
    internal static Bitmap T9 => Blank;
    internal static Bitmap Z_FaceMe => Blank;
    internal static Bitmap _00_CapMesh => Blank;
    internal static Bitmap _00_br1 => Blank;
    internal static Bitmap _00_br2 => Blank;
    internal static Bitmap _00_br3 => Blank;
    internal static Bitmap _00_br4 => Blank;
    internal static Bitmap _00_br5 => Blank;
    internal static Bitmap _00_br6 => Blank;
    internal static Bitmap _00_colorinterpolate => Blank;
    internal static Bitmap _00_cyma => Blank;
    internal static Bitmap curvetoarc24 => Blank;
    internal static Bitmap deBREP => Blank;
    internal static Bitmap deletefile24 => Blank;
    internal static Bitmap disconplus => Blank;
    internal static Bitmap extendonsurface24 => Blank;
    internal static Bitmap genotypeQ => Blank;
    internal static Bitmap growth2 => Blank;
    internal static Bitmap penrose => Blank;
    internal static Bitmap quad_NEW => Blank;
    internal static Bitmap seam => Blank;
  }
}
