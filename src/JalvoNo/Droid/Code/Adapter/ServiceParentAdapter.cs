/*
 * Shows sub-categories as single-choice chips in a recycler view. The adapter itself keeps the
 * selected index and redraws every row after a choice, so only that chip ends up checked. Both the
 * holder, which is given OnChoose, and the chip's own click lead to OnChoose. OnChoose records the
 * choice and raises checkChange with the chosen ID, reporting ID 0 as -1.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Class;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// One radio chip per sub-category (the first, ID 0, is "All"); choosing one raises checkChange with its ID, -1 for "All".
    /// </summary>
    public class ServiceParentAdapter : RecyclerView.Adapter
    {
        private List<BeanServiceCategory> lst;
        /// <summary>
        /// An index into lst, not an ID. Its default of 0 checks the first chip until another one
        /// is chosen.
        /// </summary>
        private int selected;

        public event EventHandler<CheckChangeEventArgs> checkChange;

        public ServiceParentAdapter(List<BeanServiceCategory> lst, MainActivity myActivity)
        {
            this.lst = lst;
        }

        public override int ItemCount
        {
            get { return lst.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemParentCategoryId, parent, false);
            var holder = new ServicesParentHolder(v, OnChoose);
            // The chip's own click is wired here as well, since a click on the chip does not
            // necessarily reach the row's listener.
            holder.CbServices.Click += (sender, e) => OnChoose(holder.Position);
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var cb = ((ServicesParentHolder)holder).CbServices;
            cb.Text = AdapterHelper.Lang(lst[position].Title, lst[position].TitleEN);
            // Checked is set on every bind, so recycled holders never keep a stale check.
            cb.Checked = position == selected;
        }

        private void OnChoose(int position)
        {
            // Ignores positions outside the list, such as -1 for a holder that is no longer bound,
            // before they can index lst.
            if (position < 0 || position >= lst.Count)
            {
                return;
            }
            selected = position;
            // Rebinds every row so the previous chip is unchecked, because Checked is only set in
            // OnBindViewHolder.
            NotifyDataSetChanged();
            // ID 0 is reported as -1: choosing the All chip gives ParentID -1, while a category
            // with ID 7 gives 7.
            checkChange?.Invoke(this, new CheckChangeEventArgs { ParentID = lst[position].ID == 0 ? -1 : lst[position].ID });
        }

        public class CheckChangeEventArgs : EventArgs
        {
            public int ParentID { get; set; }
        }
    }
}
