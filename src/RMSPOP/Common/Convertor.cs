namespace MELDADEX.RMSPOP.Common
{
    public static class Convertor
    {
        /// <summary>
        /// The whole number in text, or 0 when text is empty or not a number.
        /// </summary>
        public static int TextToNumber(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }
    }
}
