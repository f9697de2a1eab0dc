/*
 * Looks up each typed fragment through the adapter's place service, stores the matches on the
 * adapter, then refreshes or invalidates the adapter.
 */
using Android.Widget;

namespace JalvoNo.Droid.Code.Fragment
{
    class SuggestionsFilter : Filter
    {

        PlacesAutoCompleteAdapter placesAdapter;
        public SuggestionsFilter(PlacesAutoCompleteAdapter adapter)
        {
            placesAdapter = adapter;
        }
        /// <summary>
        /// Runs on a worker thread; a null constraint leaves Count at 0, so PublishResults
        /// invalidates.
        /// </summary>
        protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
        {
            FilterResults filterResults = new FilterResults();
            if (constraint != null)
            {
                placesAdapter.resultList = new System.Collections.Generic.List<AddressInfo>();
                placesAdapter.resultList = placesAdapter.mPlaceAPI.autocomplete(constraint.ToString());
                // Values holds string copies of each AddressInfo, and Count mirrors resultList,
                // e.g. three matches give three entries.
                var result = new Java.Lang.Object[placesAdapter.resultList.Count];
                for(int i=0;i<placesAdapter.resultList.Count;i++)
                {
                    result[i] = new Java.Lang.String(placesAdapter.resultList[i].ToString());
                }
                filterResults.Values = result;
                filterResults.Count = placesAdapter.resultList.Count;
            }

            return filterResults;
        }
        protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
        {
            // Runs on the UI thread; zero matches or a null constraint mark the list invalid.
            if (results != null && results.Count > 0)
            {
                placesAdapter.NotifyDataSetChanged();

            }
            else
            {
                placesAdapter.NotifyDataSetInvalidated();
            }
        }
    }
}
