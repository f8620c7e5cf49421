namespace VelreRex.ViewModels
{
    public class MenuPageItem
    {
        public int GenreID { get; set; }

        public string Title { get; set; }
    }
}
