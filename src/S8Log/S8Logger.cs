// Stand-in for the analytics service: nothing is sent anywhere, so each tracking event is logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.S8Log
{
	public class S8Logger : Singleton<S8Logger>
	{
		/// <summary>
		/// A fresh tracking record for the category.
		/// </summary>
		public T GetTrackDataWithCategory<T>(string category) where T : S8LogTrackData, new()
		{
			return new T { Category = category };
		}
	}

	public class S8LogTrackData
	{
		public string Category;

		public void Send()
		{
			Debug.Log("track " + Category + ": " + Describe());
		}

		protected virtual string Describe()
		{
			return string.Empty;
		}
	}

	public class S8LogIAPTrackData : S8LogTrackData
	{
		public string Channel;
		public string ViewName;
		public string ViewDetail;
		public string Action;
		public string PackageName;
		public string Status;
		public string ErrorInfo;
		public int TargetItemId;
		public int CurrencyCost;
		public bool IsFunnelStart;
		public List<string> PackagesSurfaced;
		public string Revenue;

		protected override string Describe()
		{
			return string.Join(" ", ViewName, ViewDetail, Action, Status, PackageName, CurrencyCost);
		}
	}
}
