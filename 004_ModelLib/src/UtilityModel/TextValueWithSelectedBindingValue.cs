/*
 * Text and long value pair with a selection flag that starts false.
 */
namespace ModelLib.UtilityModel
{
    public class TextValueWithSelectedBindingValue
    {
        public long Value { get; set; }
        public string Text { get; set; }
        public bool IsSelected { get; set; } = false;
    }
}
