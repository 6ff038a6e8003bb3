// Stand-in for the program's hidden strings: it decodes nothing and returns the string's number
// as a placeholder.
namespace StringProtection
{
    public static class StringDecoder
    {
        public static string Decode(int id)
        {
            return id.ToString();
        }
    }
}

namespace iPhQuUTj7cDPOfSyuS
{
    public static class x3ai7CK74UTwHrdDHl
    {
        public static string GUMJjwNKZD(int id)
        {
            return StringProtection.StringDecoder.Decode(id);
        }
    }
}
