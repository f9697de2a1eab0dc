/*
 * An array adapter for a suggestion box that lists addresses. resultList holds the AddressInfo
 * entries and drives Count, GetItem and GetView. The Filter property returns a SuggestionsFilter
 * built around this adapter. Tapping a row's text raises the Details event with that row's
 * AddressInfo, so listeners get the full address and coordinates rather than just the displayed
 * string.
 */
using System;
using Android.Content;
using Android.Widget;
using System.Collections.Generic;
using Android.Views;
using Android.Runtime;
using Android.Gms.Maps.Model;

namespace JalvoNo.Droid.Code.Fragment
{
	public class PlacesAutoCompleteAdapter : ArrayAdapter, IFilterable
	{
		int autocompleteGoogleItem;
		Context myActivity;
		Filter filter;
		public Code.Class.PlaceGoogleAPI2 mPlaceAPI = new Code.Class.PlaceGoogleAPI2();
		public List<AddressInfo> resultList;
		public string[] AllItems;
		public string[] MatchItems;

		public PlacesAutoCompleteAdapter(Context myActivity, int autocompleteGoogleItem) : base(myActivity, autocompleteGoogleItem)
		{
			filter = new SuggestionsFilter(this);
			this.myActivity = myActivity;
			this.autocompleteGoogleItem = autocompleteGoogleItem;
		}

		/// <summary>
		/// Wraps the entry's ToString in a Java string, since ArrayAdapter works with Java objects.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return new Java.Lang.String(resultList[position].ToString());
		}
		/// <summary>
		/// Reads resultList with no null check, so resultList must be set before the adapter is
		/// queried.
		/// </summary>
		public override int Count
		{
			get
			{
				return resultList.Count;
			}
		}

		public override Filter Filter
		{
			get
			{
				return filter;
			}
		}

		public delegate void DialogEventHandler(object sender, AddressInfo args);
		public event DialogEventHandler Details;
		/// <summary>
		/// Inflates a new row on each call. The click lambda captures position, so a tap reports
		/// the AddressInfo at that index in resultList at tap time.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			LayoutInflater inft = LayoutInflater.From(myActivity);
			View item = inft.Inflate(Resource.Layout.search_item_search, null);
			if (resultList != null && resultList.Count > 0)
			{
				TextView autocompleteTextView = (TextView)item.FindViewById(Resource.Id.txtSearch);
				autocompleteTextView.Text = resultList[position].Address;

				autocompleteTextView.Click += (s, v) =>
				{
					AddressChossen(resultList[position]);
				};
			}
			return item;
		}

		/// <summary>
		/// Raises Details only when at least one listener is subscribed.
		/// </summary>
		private void AddressChossen(AddressInfo address)
		{
			if (Details != null)
				Details(this, address);
		}
	}

	public class AddressInfo
	{
		public string Address { get; set; }
		public float lat { get; set; }
		public float lng { get; set; }
        public string ProvineName {get;set;}
	}
}
