/*
 * Holds one feedback comment with device details (make, model, OS version and resolution) and a
 * screen value, all as strings.
 */
namespace Models
{
    public class Feedback
    {
        #region getter setters
        public string DeviceTypeId { set; get; }

        public string Make { set; get; }

        public string Model { set; get; }

        public string OSVersion { set; get; }

        public string Resolution { set; get; }

        public string Comment { set; get; }

        public string Screen { set; get; } 
        #endregion
    }
}
