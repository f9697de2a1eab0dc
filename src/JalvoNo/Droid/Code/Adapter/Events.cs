using System;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Bus between the vehicle cards (PagerFragment, CarOrderServiceFragment's list) and the ride screen:
    /// detail(...) reaches DetailBill subscribers, baocaomet(...) reaches ChooseService subscribers.
    /// </summary>
    public static class Events
    {
        public static event EventHandler<service> DetailBill;
        public static event EventHandler<service1> ChooseService;

        public static EventHandler<service> detail = (sender, e) => DetailBill?.Invoke(sender, e);
        public static EventHandler<service1> baocaomet = (sender, e) => ChooseService?.Invoke(sender, e);

        public class service : EventArgs
        {
            public service(BeanOrder order)
            {
                this.order = order;
            }

            public BeanOrder order { get; }
        }

        public class service1 : EventArgs
        {
            public service1(BeanServiceCategory tutorMess)
            {
                TutorMess = tutorMess;
            }

            public BeanServiceCategory TutorMess { get; }
        }
    }
}
