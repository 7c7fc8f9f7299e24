using System;
using System.Collections.Generic;
using Evmetor.Android.androidServer;

namespace Evmetor.Android.Model
{
	/// <summary>
	/// Represents a vehicle object
	/// </summary>
	public class Vehicle
	{
		/// <summary>
		/// Gets or sets the Load ID the vehicle belongs to
		/// </summary>
		public string LoadID { get; set; }

		public string OriginType { get; set; }

		public string DestinationType {get;set;}

		public string ID { get; set; }

		public string VIN { get; set; }

		public string Origin { get; set; }

		public string OriginId { get; set; }

		public string Destination { get; set; }

		public string DestinationId { get; set; }

		public string Make { get; set; }

		public string Model { get; set; }

		public string Weight { get; set; }

		public string Year { get; set; }

		/// <summary>
		/// Gets or sets the Current Status
		/// </summary>
		/// <remarks>
		/// P = Pending, D = DispatchedPickup, I = InTransit, R = ReadyForDelivery, A = Arrived, L = Loading, O = Offloading, U = Unloading
		/// </remarks>
		public char Status { get; set; }

		/// <summary>
		/// This is kept separately from Status, so a cancellation marker does not overwrite the
		/// vehicle's current status.
		/// </summary>
		public char DriverCanceledStatus { get; set; }

        public bool IsReadyForStatusChange { get; set; }

        public bool HasPickupSignature { get; set; }

        public bool HasPickupDamageSignature { get; set; }

        public bool HasDropoffSignature { get; set; }

        public bool HasDropOffDamageSignature { get; set; }

        public bool RequiresPickUpSignature { get; set; }

        public bool RequiresDropOffSignature { get; set; }

        /// <summary>
        /// This is stored as an int, so it can hold more than a yes/no state.
        /// </summary>
        public int RemovalFlag { get; set; }

        public bool HasClaim { get; set; }

		public string ClaimStatus { get; set; }

        public List<ClaimInfo> Claims { get; set; }

		public string BayLocation { get; set; }

		public bool STIEligible { get; set; }
    }

	/// <summary>
	/// A group of vehicles sharing one origin. It has its own signature cache, separate from the
	/// cache of the parent Load.
	/// </summary>
	public class Subload
	{
		public string Origin { get; set; }

		public string OriginId { get; set; }

		public string Destination { get; set; }

		public List<Vehicle> VehiclesOnSubload { get; set; }

		/// <summary>
		/// The cache is created with the object, so it is never null, even on instances built by a
		/// deserializer.
		/// </summary>
		public LoadCache LoadCache = new LoadCache();

	}
    /// <summary>
    /// Represents a load object
    /// </summary>
    public class Load
    {
		public string OriginEmail {get;set;}

		public string DestinationEmail { get; set; }

        /// <summary>
        /// Gets or sets the Load ID
        /// </summary>
        public string LoadID { get; set; }

        /// <summary>
        /// Gets or sets the Load number
        /// </summary>
        public string LoadNumber { get; set; }

        /// <summary>
        /// Gets or sets the Driver ID
        /// </summary>
        public int DriverID { get; set; }

        /// <summary>
        /// Gets or sets the Mobile ID
        /// </summary>
        public int MobileID { get; set; }

        /// <summary>
        /// Gets or sets the Truck ID
        /// </summary>
        public int TruckID { get; set; }

        /// <summary>
        /// Gets or sets the vehicles that are assigned to the load
        /// </summary>
        public List<Vehicle> VehiclesOnLoad { get; set; }
		
		/// <summary>
		/// Pick-up and drop-off subloads are kept in separate lists, so the same vehicle can appear
		/// in one of each.
		/// </summary>
		public List<Subload> SubloadsPickup { get; set; }

		public List<Subload> SubloadsDropoff { get; set; }

        /// <summary>
        /// Gets or sets whether the manifest has been signed
        /// </summary>
        public bool isManifestSigned { get; set; }

        /// <summary>
        /// Gets or sets whether the manifest requires the signature
        /// </summary>
        public bool requiresManifestSignature { get; set; } 

        /// <summary>
        /// Gets or sets the Current Status
        /// </summary>
        /// <remarks>
        /// I = Invoiced
        /// </remarks>
        public char Status { get; set; }

        /// <summary>
        /// Gets or sets the Total Vehicle Count on the Load
        /// </summary>
        public int VINCount { get; set; }

        /// <summary>
        /// A fresh cache is created per load, so signatures captured for one load never leak into
        /// another.
        /// </summary>
        public LoadCache LoadCache = new LoadCache();

        /// <summary>
        /// This starts empty rather than null, so callers can enumerate it without a null check.
        /// </summary>
        public List<BOLInstuction> Instructions = new List<BOLInstuction>();
    }

	/// <summary>
	/// Represents an instruction for a load
	/// </summary>
	public class BOLInstuction
	{
		/// <summary>
		/// Gets or sets the origin ID
		/// </summary>
		public string OriginId { get; set; }

		/// <summary>
		/// Gets or sets the destination ID
		/// </summary>
		public string DestinationId { get; set; }

		/// <summary>
		/// Gets or sets the shipping instructions
		/// </summary>
		public string ShippingInstruction { get; set; }

		/// <summary>
		/// Gets or sets the delivery instructions
		/// </summary>
		public string DeliveryInstruction { get; set; }
	}

	/// <summary>
	/// A recipient row in an email selection list. The parameterless constructor leaves every field
	/// at its default.
	/// </summary>
	public class EmailListItem
	{
		public EmailListItem()
		{ }

		public EmailListItem(string email, bool isPrimary, bool isChecked)
		{
			Email = email;
			IsPrimaryEmail = isPrimary;
			Checked = isChecked;
		}

		public string Type { get; set; }

		public string Code { get; set; }

		public Workflow WorkFlow { get; set; }

		public string Email { get; set; }

		public bool IsPrimaryEmail { get; set; }

		public bool Checked { get; set; }

		/// <summary>
		/// This is set separately from the constructor, so a newly built item is treated as not new
		/// until it is marked.
		/// </summary>
		public bool IsNewEmail{ get;set;}


	}
}
