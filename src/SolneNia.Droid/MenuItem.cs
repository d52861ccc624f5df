/*
 * Pairs a menu entry's display text with an integer image value.
 */
namespace SolneNia.Droid
{
    class MenuItem
    {     
        public string text { get; set; }
        public int image { get; set; }
    }
}
