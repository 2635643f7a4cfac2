/*
 * Shows the user's ticket cards as swipeable pages with a dot indicator, or a no-cards message
 * when there are none. OnCreateView loads a MyCardsDetailController, copies its Tickets into
 * CardList and builds the pager adapter over that list. While the fragment is resumed, the
 * controller's MyCardsUpdatedEvent sends new collections to myCardsUpdated, which hands them to
 * the adapter and re-runs checkEmptyList. The controller survives recreation through string keys
 * saved in OnSaveInstanceState and read back in OnCreate. OnCreateView, OnResume, OnPause and
 * updateTickets each create a default controller when none is set, so a fragment the system
 * rebuilt still has one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Adapters;
using Com.Lilarcor.Cheeseknife;
using Android.OS;
using Android.Support.V4.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.CustomControls;

namespace Pelmeto.Mitemex.Fragments.Fragments_MyMitemex
{
    using HockeyApp;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.OS;

    public class Fragment_MyCards : Fragment_Base_Support, ViewPager.IOnPageChangeListener
    {
        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SUBSCREEN_MYCARDS";
            }
        }
        [InjectView(Resource.Id.nocards_tv)]
        public TextView NoCardsMessage { get; set; }
        [InjectView(Resource.Id.viewpager)]
        public ViewPager CardPager { get; set; }
        [InjectView(Resource.Id.indicator)]
        public CirclePagerIndicator Indicators { get; set; }
        [InjectView(Resource.Id.Fragment_Container)]
        public RelativeLayout Fragment_Container { get; set; }
        [InjectView(Resource.Id.background)]
        public Pelmeto.Mitemex.Views.ImageViews.ImageView_Base BackgroundImage { get; set; }
        public Adapter_ViewPager_TicketCard Adapter { get; private set; }
        public FragmentManager SupportFragmentManager { get; private set; }
        public MyCardsDetailController MyController { get; private set; }
        /// <summary>
        /// Replaced on each update rather than changed in place. Only the controller constructor
        /// starts it as an empty list, so after the parameterless constructor it is null until
        /// OnCreateView or an update sets it.
        /// </summary>
        public ICollection<BaseMyTicketCardVO> CardList { get; private set; }

        public Fragment_MyCards(){}
        public Fragment_MyCards(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer){}

        /// <summary>
        /// Used when navigating here with an existing controller. The direct cast throws
        /// InvalidCastException if the controller is any other BaseDetailController.
        /// </summary>
        public Fragment_MyCards(BaseDetailController _controller, FragmentManager supportFragmentManager)
        {
            MyController = (MyCardsDetailController) _controller;
            SupportFragmentManager = supportFragmentManager;
            CardList = new List<BaseMyTicketCardVO>();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Only the string key returned by MainApplication goes into the bundle, not the
            // objects themselves; OnCreate turns the key back into the object.
            outState.PutString("MyController", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(MyController));
            outState.PutString("SupportFragmentManager", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(SupportFragmentManager));
            base.OnSaveInstanceState(outState);
        }

        public void OnPageScrollStateChanged(int state){}
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels){}
        public void OnPageSelected(int position) { }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (savedInstanceState != null)
            {
                // The as cast yields null when the stored object is missing or of another type,
                // and OnCreateView then builds a new controller.
                MyController = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(savedInstanceState.GetString("MyController")) as MyCardsDetailController;
                global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(savedInstanceState.GetString("SupportFragmentManager"));
                // After a restore, the pager adapter is given this fragment's own FragmentManager.
                SupportFragmentManager = FragmentManager;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Fragment_MyCards, container, false);
            // Cheeseknife fills the InjectView properties from the inflated view. An id missing
            // from the layout leaves its property null, which is why the steps below check for
            // null.
            Cheeseknife.Inject(this, view);

            if (BackgroundImage != null)
            {
                BackgroundImage.SetBackgroundColor(Context.Resources.GetColor(Resource.Color.background_grey));
                BackgroundImage.LoadFile("Mitemex/Images/", Pelmeto.Utils.Constants_Android.BACKGROUND_SNAPSHOT_URL, ".jpg");
            }

            if (MyController == null)
            {
                MyController = new MyCardsDetailController();
            }

            // Called with null, before Tickets is read below.
            MyController?.LoadDetailledInfo(null);

            if (MyController?.Tickets != null)
            {
                CardList = MyController.Tickets;
            }
            else
            {
                // When Tickets is null, CardList keeps its previous value and a warning goes to
                // HockeyApp metrics instead of an exception.
                MetricsManager.TrackEvent("HOCKEY_NULLREFERENCE warning - Tickets is null in Fragment_MyCards - OnCreateView");
            }

            // The adapter is created even without a CardPager, so myCardsUpdated can still pass
            // data to it.
            Adapter = new Adapter_ViewPager_TicketCard(SupportFragmentManager, Activity, CardList);
            if (CardPager != null)
            {
                CardPager.Adapter = Adapter;
                CardPager.CurrentItem = 0;
            }

            // The indicator is bound only after the pager has its adapter. checkEmptyList then
            // hides the pager and dots when CardList is null or empty.
            setIndicators();
            checkEmptyList();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            if (MyController == null)
            {
                MyController = new MyCardsDetailController();
            }

            // Re-applies the list held from before the pause before the handler is attached again.
            if (CardList != null && CardList.Any())
            {
                myCardsUpdated(CardList);
            }

            // Attached here and detached in OnPause, so updates reach only a visible fragment and
            // one handler stays attached across resume cycles.
            MyController.MyCardsUpdatedEvent += myCardsUpdated;

            // Then switches to the controller's current Tickets, which may differ from CardList or
            // be null.
            updateTickets();
        }

        public override void OnPause()
        {
            base.OnPause();

            if (MyController == null)
            {
                MyController = new MyCardsDetailController();
            }

            MyController.MyCardsUpdatedEvent -= myCardsUpdated;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            Cheeseknife.Reset(this);
        }

        private void updateTickets()
        {
            if(MyController == null)
            {
                MyController = new MyCardsDetailController();
            }

            myCardsUpdated(MyController.Tickets);
        }

        /// <summary>
        /// A view missing from the layout makes the visibility assignment throw
        /// NullReferenceException, which is only logged. For example, a null Indicators leaves
        /// CardPager already changed but the message unchanged.
        /// </summary>
        void checkEmptyList()
        {
            try
            {
                if (CardList != null && CardList.Count != 0)
                {
                    CardPager.Visibility = ViewStates.Visible;
                    Indicators.Visibility = ViewStates.Visible;
                    NoCardsMessage.Visibility = ViewStates.Invisible;
                }
                else
                {
                    CardPager.Visibility = ViewStates.Invisible;
                    Indicators.Visibility = ViewStates.Invisible;
                    NoCardsMessage.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                BzLogging.Log("Emtpy control: " + ex.Message, "DEBUG", false, false);
            }
        }

        /// <summary>
        /// Also accepts null: CardList becomes null, null is passed to the adapter, and
        /// checkEmptyList shows the no-cards message.
        /// </summary>
        private void myCardsUpdated(ICollection<BaseMyTicketCardVO> tickets)
        {
            CardList = tickets;
            if (Adapter != null)
            {
                Adapter.SetData(CardList);
            }
            checkEmptyList();
        }

        /// <summary>
        /// Binds the dots to CardPager, with grey unselected dots, no stroke and the blue selected
        /// fill, and routes page changes to this fragment's empty listener methods. Selecting page
        /// 0 matches the CurrentItem set in OnCreateView.
        /// </summary>
        private void setIndicators()
        {
            if (Indicators != null)
            {
                Indicators.SetViewPager(CardPager);
                Indicators.SetFillColor(Pelmeto.Utils.Constants_Android.MITEMEX_BLUE_SELECTED);
                Indicators.SetStrokeWidth(0);
                Indicators.SetPageColor(Color.Rgb(170, 170, 170));
                Indicators.SetOnPageChangeListener(this);
                Indicators.SetCurrentItem(0);
                Indicators.OnPageSelected(0);
            }
        }
    }
}
