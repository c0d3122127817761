/*
 * Game-context model that exposes the notice list, returning a new empty list when the singleton
 * is missing or holds no data.
 */
using UnityEngine;
using Belsavel.Core;
using System.Collections.Generic;

namespace Belsavel.DisplayNotice {
	public class DisplayNotices : GameContextModel<DisplayNoticesMessage, DisplayNotices> {
		public DisplayNotices()
		{

		}

		public List<object> Notices { 
			get { 
				if(!IsAvailable()) 
				{
					return new List<object>();
				}
				return Data.displayNotices;
			} 
		}
		
		/// <summary>
		/// Both checks are needed: the singleton may not exist yet, or it may exist without data.
		/// </summary>
		public static bool IsAvailable() 
		{
			return Singleton<DisplayNotices>.IsInstantiated() && Singleton<DisplayNotices>.Instance.HasData();
		}
	};


}
