/*
 * Pairs display text with a long value.
 */
namespace ModelLib.UtilityModel
{
    public class TextValueBindingModel
    {
        public long Value { get; set; }
        public string Text { get; set; }
    }
}
