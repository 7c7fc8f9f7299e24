using System.Linq;

namespace Evmetor.Android.Model
{
    /// <summary>
    /// Signature counters that LoadCache keeps per stage.
    /// </summary>
    public static class Signatures
    {
        public const int SignaturesNone = 0;
    }

    /// <summary>
    /// This cache will shared accross the activities that belongs to Pickup or DropOff context.
    /// This will allow us to cache signature before submission. Then if user makes changes to the signature
    /// it can be updated in memory. This way there will be no unnecessary trip to the remote server while 
    /// user is in the pickup process or dropoff process.
    /// </summary>
    public class LoadCache
    {
        /// <summary>
        /// Counters for signatures, kept per stage (pick-up or drop-off) and per kind (normal or
        /// damage).
        /// </summary>
        public int PickUpSignatures { get; set; }


		/// <summary>
		/// A value of 0 is the default here and means that no pick-up PDF id has been set.
		/// </summary>
		public int PickUpPDFID { get; set;} = 0;

        public int DropOffSignatures { get; set; }

        public int PickUpDamageSignatures { get; set; }

        public int DropOffDamageSignatures { get; set; }

        //in memory cache for the driver signature.
        public byte[] DriverSignature { get; set; }

        /// <summary>
        /// The damage-report counterpart of DriverSignature, cached the same way until submission.
        /// </summary>
        public byte[] DriverDamageSignature { get; set; }

        //in memory cache for other signature. If the driver doesn't sign for condition report, for example,
        //we will trigger a signature pad for a customer sign theirs. This will keep record of signatures from
        //the alternate source.
        public byte[] OtherSignature { get; set; }

        /// <summary>
        /// The damage-report counterpart of OtherSignature, used when someone other than the driver
        /// signs the damage report.
        /// </summary>
        public byte[] OtherDamageSignature { get; set; }

        //signee for the list in the 'driver forms list' located in LoadController.
        public string DriverSignee { get; set; }

        //signee for driver damage report in the 'driver forms list' located in the LoadController
        public string DriverDamageSignee { get; set; }

        //signee for the list in the 'driver forms list' located in LoadController.
        public string OtherSignee { get; set; }

        //other damage signee with archival feature
        public string OtherDamageSignee { get; set; }

        //driver remark text for the driver signature
        public string DriverRemark { get; set; }

        //other remark text for the other signature. 
        public string OtherRemark { get; set; }
    }
}
