using SQLite;


namespace Evmetor.Android.Model
{
    /// <summary>
    /// This model will be stored in the dictionary that will be used to chache the damage signature until
    /// user submits the form. We will loop through the list of this model to submit damages one at a time.
    /// </summary>
    public class VehicleDamageImageInformation
    {
        /// <summary>
        /// Holds the raw image bytes to be sent with this damage entry.
        /// </summary>
        public byte[] Image { get; set; }
        public string Note { get; set; }
        public string Name { get; set; }
    }
}
