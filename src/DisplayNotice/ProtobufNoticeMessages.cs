/*
 * Protobuf notice messages. Each implements INoticeMessage by exposing its shared
 * DisplayNoticeMessage part and the full name of the controller class that NoticeManager creates
 * by reflection to show it. The wrapper types keep the common fields at member 1 and add their own
 * content after it.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.DisplayNotice {
	#region DisplayNotices 

	/// <summary>
	/// Common notice fields. The controllers read action: a value containing goToUrl: opens a URL,
	/// and an empty value hides the dialog.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class DisplayNoticeMessage : ProtobufMessage, INoticeMessage
	{
		[ProtoMember(1)]
		public string requiredVC;
		[ProtoMember(2)]
		public string action;
		[ProtoMember(3)]
		public string icon;
        [ProtoMember(4)]
        public int flags;

		/// <summary>
		/// Returns itself, so code that reads DisplayNotice works the same for base and wrapped
		/// notices.
		/// </summary>
		public DisplayNoticeMessage DisplayNotice { get { return this; } }
		public string ControllerNamespaceAndClassName { get { return null; } } // No known controller for base message.
	}
	
	#endregion

	#region MandatoryNotice 
	
	/// <summary>
	/// Mandatory notice content. The view shows headerText, text and buttonText, and passes
	/// headerImage, backgroundImage and buttonImage to AsyncLoadSprite.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class MandatoryNoticeMessage : ProtobufMessage, INoticeMessage
	{
		[ProtoMember(1)] 
		public DisplayNoticeMessage displayNotice;
		[ProtoMember(2)]
		public string url;
		[ProtoMember(3)]
		public string html;
		[ProtoMember(4)]
		public string text;
		[ProtoMember(5)]
		public string buttonImage;
		[ProtoMember(6)]
		public string buttonText;
		[ProtoMember(7)]
		public string backgroundImage;
		[ProtoMember(8)]
		public string headerImage;
		[ProtoMember(9)]
		public string headerText;

		// INoticeMessage
		public DisplayNoticeMessage DisplayNotice { get { return displayNotice; } }
		/// <summary>
		/// Type.GetType resolves this string at runtime, so it must match the controller's
		/// namespace and class exactly.
		/// </summary>
		public string ControllerNamespaceAndClassName { get { return "Belsavel.DisplayNotice.MandatoryNoticeViewController"; } }
	}
	
	#endregion
	
	#region BundlePackNotice 
	
	[Serializable]
	[ProtoContract]
	public class BundlePackNoticeMessage : ProtobufMessage, INoticeMessage
	{
		[ProtoMember(1)]
		public DisplayNoticeMessage displayNotice;
		
		// INoticeMessage
		public DisplayNoticeMessage DisplayNotice { get { return displayNotice; } }
		public string ControllerNamespaceAndClassName { get { return "Belsavel.Game.ValuePackViewController"; } }
	}
	
	#endregion



	#region DynamicItemNotice 
	
	/// <summary>
	/// Dynamic-item content. The view reads headerText, bodyText and mainActionText, and loads
	/// sideImageUrl and backgroundImageUrl as URLs.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class DynamicItemNoticeMessage : ProtobufMessage, INoticeMessage
	{
		[ProtoMember(1)]
		public DisplayNoticeMessage displayNotice;
		[ProtoMember(2)]
		public string dynamicType;
		[ProtoMember(3)]
		public int itemId;
		[ProtoMember(4)]
		public string backgroundImageUrl;
		[ProtoMember(5)]
		public string headerText;
		[ProtoMember(6)]
		public string subTitle;
		[ProtoMember(7)]
		public string bodyText;
		[ProtoMember(8)]
		public string mainAction;
		[ProtoMember(9)]
		public string mainActionText;
		[ProtoMember(10)]
		public string secondAction;
		[ProtoMember(11)]
		public int timer;
		[ProtoMember(12)]
		public int expireTime;
		[ProtoMember(13)]
		public int startTime;
		[ProtoMember(14)]
		public int endTime;
		[ProtoMember(15)]
		public int salePrice;
        [ProtoMember(16)]
        public string sideImageUrl;


		// INoticeMessage
		public DisplayNoticeMessage DisplayNotice { get { return displayNotice; } }
		/// <summary>
		/// Must name DynamicItemNoticeViewController exactly, or NoticeManager's reflection lookup
		/// fails and only logs the failure.
		/// </summary>
		public string ControllerNamespaceAndClassName { get { return "Belsavel.DisplayNotice.DynamicItemNoticeViewController"; } }
	}
	
	#endregion
	
	#region FBLoginViewController 

	[Serializable]
	[ProtoContract]
	public class FBLoginNoticeMessage : ProtobufMessage, INoticeMessage
	{
		[ProtoMember(1)]
		public DisplayNoticeMessage displayNotice;
		// INoticeMessage
		public DisplayNoticeMessage DisplayNotice { get { return displayNotice; } }
		public string ControllerNamespaceAndClassName { get { return "Belsavel.Game.FBLoginViewController"; } }
	}
	
	#endregion
}
