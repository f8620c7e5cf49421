/*
 * A menu entry that pairs a numeric page id with its title text.
 */
namespace VelreRex.ViewModels
{
    public class MenuPageItem
    {
        public int PageId { get; set; }

        public string Title { get; set; }
    }
}
