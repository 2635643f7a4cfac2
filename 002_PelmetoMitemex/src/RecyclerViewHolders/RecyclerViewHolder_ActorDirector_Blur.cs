/*
 * Binds a person (actor or director) or a collection item to a row. The row shows a foreground
 * image, a name, an optional parallax background that is blurred or plain, and a love tag for the
 * like state. ActorDirectorObject resolves the inherited Item to a person; when it yields null,
 * each step falls back to the inherited baseObject. The constructor wires views, fonts and sizes.
 * SetData loads the images, which report back through SuccesfullLoadedImage. Taps on the love tag
 * recolour it and forward the person to ILikeActorDirectorController.
 */
using System;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Discover;
using Pelmeto.Mitemex.CustomRecyclerViews;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;

using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Pelmeto.Mitemex.RecyclerViewHolders
{
    public class RecyclerViewHolder_ActorDirector_Blur : RecyclerViewHolder_Base, IMyImageCallBackListener
    {
        /// <summary>
        /// Holds twice the parallax_height dimension in pixels, computed once in the constructor.
        /// SetData uses it, scaled by 1.2, as the target height for the blurred background.
        /// </summary>
        private int heightOfParalaxImage;

        /// <summary>
        /// Passed to LoadBlurredImage as its blur argument.
        /// </summary>
        protected const int BLUR_FACTOR = 15;


        [InjectView(Resource.Id.CellImage)]
        public ImageView_Base CellImage
        {
            get;
            set;
        }

        [InjectView(Resource.Id.CellBackground)]
        public ImageView CellBackground
        {
            get;
            set;
        }



        [InjectView(Resource.Id.Cell_Tag_Love)]
        public TextView LoveTag
        {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_Loader)]
        public ProgressBar Loader
        {
            get;
            set;
        }


        [InjectView(Resource.Id.Cell_Title)]
        public TextView Name
        {
            get;
            set;
        }

        [InjectView(Resource.Id.Cell_ParallaxBG)]
        public ParallaxImageView CellParallaxBG
        {
            get;
            set;
        }



        [InjectView(Resource.Id.Cell_FirstName)]
        public TextView FirstName
        {
            get;
            set;
        }

        [InjectView(Resource.Id.CellOverlay)]
        public View CellOverlay
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the Item itself when it is a person, or the Person of an
        /// ActorDirectorCollectionVO. Any other Item gives null, and callers then read baseObject
        /// instead.
        /// </summary>
        public BaseActorDirectorVO ActorDirectorObject
        {
            get
            {
                if (Item is BaseActorDirectorVO)
                {
                    return Item as BaseActorDirectorVO;
                }
                else if (Item is ActorDirectorCollectionVO)
                {
                    return (Item as ActorDirectorCollectionVO).Person;
                }

                else
                {
                    return null;
                }
            }
        }

        public ILikeActorDirector ILikeActorDirectorController
        {
            get;
            set;
        }


        public RecyclerViewHolder_ActorDirector_Blur(View itemView, Action<int> listener, ILikeActorDirector iLikeActorDirectorController) : base(itemView, listener)
        {
            Cheeseknife.Inject(this, itemView);

            // Reports AdapterPosition at the moment of the tap, so the value stays right after
            // rows move. It may be -1 while adapter updates are pending.
            itemView.Click += (sender, e) =>
            {
                listener(AdapterPosition);
            };

            // The parallax background is optional in the layout and gets this holder as its
            // listener only when the device flag allows parallax.
            if (CellParallaxBG != null && Constants_Android.CAN_PARALLAX)
            {
                CellParallaxBG.SetListener(this);
            }

            ILikeActorDirectorController = iLikeActorDirectorController;



            // Name is used without a null check, so every layout bound to this holder needs
            // Cell_Title. FirstName is optional.
            Name.SetTypeface(Constants_Android.TYPEFACE_MITEMEX_THIN, TypefaceStyle.Normal);

            if (FirstName != null)
            {
                FirstName.SetTypeface(Constants_Android.TYPEFACE_MITEMEX_THIN, TypefaceStyle.Normal);
            }

            // GetDimension returns pixels as a float, and the cast truncates before doubling. For
            // example, 150.7 px becomes 150, then 300.
            heightOfParalaxImage = (int)itemView.Resources.GetDimension(Resource.Dimension.parallax_height) * 2;

            // The overlay is visible only when blurring is off, that is when the background is
            // loaded unblurred.
            CellOverlay.Visibility = Constants_Android.CAN_BLUR ? ViewStates.Gone : ViewStates.Visible;


        }

        /// <summary>
        /// Returns {cellHeight, itemY, parentHeight, parentY}, both positions in screen
        /// coordinates. Example: a 300 px cell at y=800 in a 1600 px list whose top is at y=200
        /// gives {300, 800, 1600, 200}. The item must be attached, because its Parent is
        /// dereferenced.
        /// </summary>
        public override int[] requireValuesForTranslate()
        {
            int[] coordinates = new int[2];
            ItemView.GetLocationOnScreen(coordinates);
            int itemY = coordinates[1];

            int[] parentCoordinates = new int[2];
            ((View)ItemView.Parent).GetLocationOnScreen(parentCoordinates);
            int parentY = parentCoordinates[1];

            int cellHeight = ItemView.MeasuredHeight;
            int parentHeight = ((View)ItemView.Parent).MeasuredHeight;

            return new[] { cellHeight, itemY, parentHeight, parentY };
        }

        /// <summary>
        /// Calls DoTranslate on CellParallaxBG without a null check, so it must only be invoked for
        /// layouts that contain Cell_ParallaxBG.
        /// </summary>
        public override void animateImage()
        {
            getBackgroundImage().DoTranslate();

        }

        public override ParallaxImageView getBackgroundImage()
        {
            return CellParallaxBG;
        }

        public override void OnClick(View v)
        {
            base.OnClick(v);

            // Only taps on the love tag are handled. SetData registers this holder as the tag's
            // listener.
            if (v.Id == LoveTag.Id)
            {
                LoveTag.Visibility = ViewStates.Visible;

                bool favorite;

                if (ActorDirectorObject != null)
                {
                    favorite = ActorDirectorObject.Liked;
                }
                else
                {
                    favorite = baseObject.IsFavorite;
                }

                // Colours the tag by the state after the tap: an unliked item turns red and a
                // liked one turns white, before the controller is told.
                if (!favorite)
                {
                    LoveTag.SetTextColor(Constants_Android.MITEMEX_RED);
                }
                else
                {
                    LoveTag.SetTextColor(Android.Graphics.Color.White);
                }
                // For a collection Item with no person, the controller receives null.
                ILikeActorDirectorController.TapLikeActorDirector(ActorDirectorObject);
            }
        }

        /// <summary>
        /// Each load started in SetData gets its own MyImageCallback around this holder, so this
        /// method can run once per load. Any result hides the loader. A failure hides CellImage,
        /// and a success clears its background colour.
        /// </summary>
        public void SuccesfullLoadedImage(bool loaded)
        {
            Loader.Visibility = ViewStates.Gone;

            if (!loaded)
            {
                CellImage.Visibility = ViewStates.Gone;
            }
            else
            {
                CellImage.SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
        }


        public override void SetData(object data)
        {
            base.SetData(data);

            // Registering again on each bind replaces the previous listener, so taps are never
            // handled twice.
            LoveTag.SetOnClickListener(this);

            string imageurl;

            if (ActorDirectorObject != null)
            {
                imageurl = ActorDirectorObject.ImageUrl;
            }
            else
            {
                imageurl = baseObject.ImageUrl;
            }

            if (!string.IsNullOrEmpty(imageurl))
            {
                CellImage.Visibility = ViewStates.Visible;

                // The background shows only for a real image. Default images, or an empty parallax
                // slot, leave it Invisible, so its layout space is kept.
                if (CellParallaxBG != null && !imageurl.IsDefaultImage())
                {
                    CellParallaxBG.Visibility = ViewStates.Visible;

                    // With blur off, the plain image loads at natural size (0, 0). With blur on,
                    // it loads at screen width × (heightOfParalaxImage × 1.2). For example, 300 px
                    // gives a target height of 360.
                    if (CellParallaxBG != null && !Constants_Android.CAN_BLUR)
                    {
                        CellParallaxBG.LoadImage(imageurl, new MyImageCallback(this), true, 0, 0);
                    }
                    else
                    {
                        CellParallaxBG.LoadBlurredImage(imageurl, BLUR_FACTOR, new MyImageCallback(this), Constants_Android.SCREEN_WIDTH, (int)(heightOfParalaxImage * 1.2), true);
                    }
                }
                else if (CellParallaxBG != null)
                {
                    CellParallaxBG.Visibility = ViewStates.Invisible;
                }

                CellImage.LoadImage(imageurl, new MyImageCallback(this), true, 0, 0);

            }
            else
            {
                // An empty URL starts no load and no callback will arrive, so the loader is hidden
                // here.
                CellImage.Visibility = ViewStates.Gone;
                Loader.Visibility = ViewStates.Gone;
            }

            // Layouts without Cell_FirstName show the whole name, or the collection title. Layouts
            // with it show the last and first names separately and read ActorDirectorObject
            // without a null check, so they must be bound to person items.
            if (FirstName == null)
            {
                if (ActorDirectorObject != null)
                {
                    Name.Text = ActorDirectorObject.UnformattedName;
                }
                else
                {
                    Name.Text = baseObject.Title;
                }

            }
            else
            {
                Name.Text = ActorDirectorObject.LastName;
                FirstName.Text = ActorDirectorObject.FirstName;
            }


            bool mustshowadditionalinfo;

            if (ActorDirectorObject != null)
            {
                mustshowadditionalinfo = ActorDirectorObject.MustShowAdditionalInfo;
            }
            else
            {
                mustshowadditionalinfo = baseObject.MustShowAdditionalInfo;
            }

            // The tag shows only with additional info, in the colour of the liked state.
            if (mustshowadditionalinfo)
            {
                LoveTag.Visibility = ViewStates.Visible;
                bool favorite;

                if (ActorDirectorObject != null)
                {
                    favorite = ActorDirectorObject.Liked;
                }
                else
                {
                    favorite = baseObject.IsFavorite;
                }

                // Here red means liked, which is the opposite of OnClick. OnClick colours by the
                // state the tap is about to produce.
                if (favorite)
                {
                    LoveTag.SetTextColor(Constants_Android.MITEMEX_RED);
                }
                else
                {
                    LoveTag.SetTextColor(Android.Graphics.Color.White);
                }
            }
            else
            {
                LoveTag.Visibility = ViewStates.Gone;
            }
        }
    }
}
