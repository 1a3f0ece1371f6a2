// Stand-in for the program's hidden string table: it decodes nothing and returns a placeholder naming the id.
namespace Resources
{
    public static class StringLookup
    {
        public static object PTLUGt6vO(int id)
        {
            return "#" + id;
        }
    }
}
