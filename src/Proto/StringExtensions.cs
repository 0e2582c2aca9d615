using System.Text;

namespace Proto
{
    public static class StringExtensions
    {
        /// <summary>
        /// "PickupAnvil" gives "pickup_anvil": an underscore before every capital but the first, and
        /// all in lower case. Digits stay where they are, so "WrongLever2" gives "wrong_lever2".
        /// </summary>
        public static string ToSnakeCase(this string text)
        {
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (i > 0 && char.IsUpper(text[i]))
                    result.Append('_');
                result.Append(char.ToLowerInvariant(text[i]));
            }
            return result.ToString();
        }
    }
}
