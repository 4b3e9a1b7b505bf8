/*
 * Result envelope in which every flag starts false and every string starts null, so callers set
 * only the fields that apply.
 */
namespace ModelLib.ResponseModel
{
    public class ResponseModel
    {
        public bool IsSuccess { get; set; } = false;
        public bool IsRedirect { get; set; } = false;
        public string Url { get; set; } = null;
        public string Data { get; set; } = null;
        public string ErrorMessage { get; set; } = null;
        public string SuccessMessage { get; set; } = null;
    }
}
