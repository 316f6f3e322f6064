/*
 * Hosts a PDF reader: OnCreate sets up the PDF library and toolbar, closes at once when the view
 * model has no product, and otherwise runs Initialize and then InitPdf, in that order, because
 * InitPdf writes to the seek bar that Initialize looks up. InitPdf opens the document and moves
 * the page view, the thumbnail strip and the seek bar to the start page. After that, page changes
 * flow two ways. The layout view reports them through OnPDFPageChanged, which updates the seek
 * bar, the percent label, the thumbnails and the view model. Releasing the seek bar moves the
 * layout view to the chosen page. Tapping blank space toggles the toolbar, the bottom bar and the
 * thumbnails.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using SupportActionBar = AndroidX.AppCompat.App.ActionBar;
using Com.Lormevik.Pdf;
using Com.Lormevik.Reader;
using Com.Lormevik.Util;
using Com.Lormevik.View;
using PelriRia.Mobile.ViewModels;
using PelriRia.MobileApp.AndroidBase.Helpers;
using PelriRia.MobileApp.Business.Exceptions;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Android.Utilities;
using Trace = PelriRia.MobileApp.AndroidBase.Helpers.Trace;

namespace PelriRia.MobileApp.Android.Views
{
[MvxActivityPresentation]
[Activity(
    Label = "Reader",
    Theme = "@style/PelriRia.Common",
    ConfigurationChanges = ConfigChanges.Orientation
    | ConfigChanges.KeyboardHidden
    | ConfigChanges.Keyboard
    | ConfigChanges.ScreenLayout
    | ConfigChanges.UiMode
    | ConfigChanges.ScreenSize
)]
public class PdfReaderView : MvxActivity<PdfReaderViewModel>,
    LormevikPluginCallback.IPDFReaderListener,
    PDFViewThumb.IPDFThumbListener,
    ILayoutViewPDFLayoutListener
{
    private readonly ITrace trace = new Trace();
    /// <summary>
    /// Set at the end of Initialize so a second call returns early without adding its event
    /// handlers twice.
    /// </summary>
    private bool initialized;
    private bool progressShown;
    private ProgressDialog progressDialog;
    private LinearLayout settingsMenu;
    private SeekBar readProgressSeekBar;
    private TextView percentText;
    private SwitchCompat rotationSwitch;
    private SeekBar britnessSeekBar;
    private Document document;
    private PDFLayoutView pDFLayoutView;
    private PDFThumbView pDFThumbView;
    private LormevikPDFManager mPdfManager;
    private AndroidX.AppCompat.Widget.Toolbar toolbar;
    /// <summary>
    /// Brightness read in OnCreate before Initialize wires the brightness seek bar.
    /// </summary>
    private int originalLuminosity;

    /// <summary>
    /// The getter reads the system brightness, which ranges 0 to 255, and the setter divides by
    /// 255 to get the window's 0.0 to 1.0 scale.
    /// </summary>
    public int ScreenLuminosity
    {
        get
        {
            // When the system setting can't be read, the window's own brightness value is cast to
            // int, and 0 is returned if that fails as well.
            try
            {
                return global::Android.Provider.Settings.System.GetInt(ContentResolver, "screen_brightness");
            }
            catch
            {
                try
                {
                    return (int)Window.Attributes.ScreenBrightness;
                }
                catch
                {
                    return 0;
                }
            }
        }
        set
        {
            WindowManagerLayoutParams lp = new WindowManagerLayoutParams();
            // Zero or a negative value is raised to 1, so the window brightness never drops to 0.
            var intensity = value > 0 ? value : 1;
            // Building a fresh params object from the current attributes and assigning it back is
            // what makes the window apply the change, while its other attributes stay as they
            // were; for example a value of 128 gives 128 / 255, about 0.50.
            lp.CopyFrom(this.Window.Attributes);
            lp.ScreenBrightness = intensity / 255.0f;
            this.Window.Attributes = lp;
        }
    }

    protected override void OnCreate(Bundle bundle)
    {
        // Window features have to be requested before content is set, so this comes before
        // base.OnCreate and SetContentView.
        Window.RequestFeature(WindowFeatures.ActionBarOverlay);
        base.OnCreate(bundle);
        this.SetContentView(Resource.Layout.reader_layout);

        try
        {
            mPdfManager = new LormevikPDFManager(this);
            mPdfManager.ActivateLicense(this, 0, "PelriRia", "licensing@reader.example", "LORMEVIK-LICENSE-KEY");
            Global.Init(this);
            Global.DebugMode = false;
            Global.ReaderViewBgColor = (int)Color.Black;

            this.SetContentView(Resource.Layout.reader_layout);
            this.SetStatusBarColor();
            this.DisableScreenShots();

            toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar_readerview);

            if (toolbar != null)
            {
                this.SetSupportActionBar(toolbar);
                this.SupportActionBar?.SetDisplayShowTitleEnabled(true);
                this.SupportActionBar?.SetDisplayHomeAsUpEnabled(true);
            }

            // Initialize reads Product.Title, so without a product the activity closes here before
            // any view setup.
            if (ViewModel.Product == null)
            {
                Finish();
                return;
            }

            // Captured before Initialize, which may change the window brightness.
            originalLuminosity = ScreenLuminosity;

            this.Initialize();
            this.InitPdf();
            ViewModel.OnBookOpened();
        }
        catch (PdfLoadingException ex)
        {
            Toast.MakeText(this, "Une erreur est survenue pendant le chargement du produit", ToastLength.Short).Show();
            ErrorReportingUtility.Report(ex);
            Finish();
        }
        catch (Exception ex)
        {
            Toast.MakeText(this, "Une erreur est survenue pendant le chargement du produit", ToastLength.Short).Show();
            ErrorReportingUtility.Report(ex);
            Finish();
        }
    }

    protected override void OnResume()
    {
        base.OnResume();
        ViewModel.ReaderStatService.ResumeReading();
    }

    protected override void OnPause() {
        base.OnPause();
        ViewModel.ReaderStatService.StopReading();
    }

    public override void OnBackPressed()
    {
        base.OnBackPressed();
        ViewModel.ReaderStatService.StopReading();
        ViewModel.BackCommand.Execute();
    }

    public override bool OnCreateOptionsMenu(IMenu menu)
    {
        this.MenuInflater.Inflate(Resource.Menu.pdf_reader_menu, menu);
        return true;
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        switch (item.ItemId)
        {
            // Goes to the base back handling directly, so the StopReading and BackCommand calls in
            // this class's OnBackPressed do not run for the toolbar's home button.
            case global::Android.Resource.Id.Home:
                base.OnBackPressed();
                return true;

            case Resource.Id.OpenSettings:
                // IsShown is true only when the menu and all its ancestors are visible, so the
                // button toggles between shown and hidden.
                if (this.settingsMenu.IsShown)
                {
                    this.settingsMenu.Visibility = ViewStates.Invisible;
                }
                else
                {
                    this.settingsMenu.Visibility = ViewStates.Visible;
                }

                return true;
            default:
                return base.OnOptionsItemSelected(item);
        }
    }

    public override void OnDetachedFromWindow()
    {
        // Cancels any open loading dialog while its window is being detached.
        this.progressDialog?.Cancel();

        base.OnDetachedFromWindow();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Window.Attributes.ScreenBrightness = -1;
    }

    public void InitPdf()
    {
        pDFLayoutView = (PDFLayoutView)FindViewById(Resource.Id.layout_view);

        pDFThumbView = (PDFThumbView)FindViewById(Resource.Id.thumb_view);

        pDFLayoutView.PDFSetView(6);

        document = new Com.Lormevik.Pdf.Document();
        // The path and password come from the view model; a failure here propagates to the catch
        // blocks in OnCreate.
        document.Open(ViewModel.FilePath, ViewModel.Password);

        pDFLayoutView.PDFOpen(document, this);
        // The start position is a double, and the cast drops its fraction, so 12.9 opens page
        // index 12.
        pDFLayoutView.PDFGotoPage((int)ViewModel.StartPositionInBook);

        pDFThumbView.ThumbOpen(document, this, false);
        pDFThumbView.ThumbGotoPage((int)ViewModel.StartPositionInBook);

        try
        {
            // The seek bar runs 0 to PageCount, one step per page; if PageCount throws, Max keeps
            // its earlier value.
            readProgressSeekBar.Max = document.PageCount;
        }
        catch { }

        readProgressSeekBar.Progress = (int)ViewModel.StartPositionInBook;

        DisplayPercent();
    }

    #region Methods

    private void Initialize()
    {
        if (initialized)
        {
            return;
        }

        var startPositionInBook = this.ViewModel.StartPositionInBook;

        // The second SetIcon call replaces the first, so the small logo is the icon that remains.
        this.SupportActionBar.SetIcon(Resource.Drawable.back);
        this.SupportActionBar.SetIcon(Resource.Drawable.ys_logo_small);
        this.SupportActionBar.SetBackgroundDrawable(new ColorDrawable(Resources.GetColor(Resource.Color.backgroundColorActionBar)));
        this.SupportActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.White));
        // The title is wrapped in an HTML font tag so it shows in white on the action bar
        // background.
        this.SupportActionBar.TitleFormatted = global::Android.Text.Html
            .FromHtml("<font color='#ffffff'>" + this.ViewModel.Product.Title + "</font>");

        this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        this.SupportActionBar.SetHomeButtonEnabled(true);

        this.settingsMenu = FindViewById<LinearLayout>(Resource.Id.settingsMenu);
        this.readProgressSeekBar = FindViewById<SeekBar>(Resource.Id.readProgressSeekBar);
        this.percentText = FindViewById<TextView>(Resource.Id.percentText);
        this.rotationSwitch = FindViewById<SwitchCompat>(Resource.Id.rotationSwitch);
        this.britnessSeekBar = FindViewById<SeekBar>(Resource.Id.britnessSeekBar);

        // The settings panel starts hidden and is toggled later from the options menu.
        this.settingsMenu.Visibility = ViewStates.Invisible;

        this.settingsMenu.Touch += (sender, e) =>
        {
            trace.Log("settingsMenu touch");
        };

        // 0 to 255 matches the range the ScreenLuminosity setter divides by.
        this.britnessSeekBar.Max = 255;
        // Set before the ProgressChanged handler below is attached, so this initial value does not
        // write the window brightness.
        this.britnessSeekBar.Progress = this.ScreenLuminosity;

        // Must run after readProgressSeekBar is found above, because it subscribes to that seek
        // bar.
        this.InitPdfReader(startPositionInBook);

        this.progressDialog = new ProgressDialog(this);
        this.progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
        this.progressDialog.SetMessage(ViewModel.LocalizedText("Loading_Text"));

        this.britnessSeekBar.ProgressChanged += (object sender, SeekBar.ProgressChangedEventArgs e) =>
        {
            this.ScreenLuminosity = britnessSeekBar.Progress;
            Window.Attributes.ScreenBrightness = this.ScreenLuminosity;
        };

        this.EnterFullscreen();

        this.initialized = true;
    }

    private void OnTap()
    {
        LinearLayout linearLayout = this.FindViewById<LinearLayout>(Resource.Id.navbar);
        // Any tap on the page also closes the settings panel.
        this.settingsMenu.Visibility = ViewStates.Invisible;
        global::Android.Views.Animations.Animation animation;

        // The action bar's state decides the direction: when it is showing, the bar and thumbnails
        // hide; otherwise they come back.
        if (this.SupportActionBar.IsShowing)
        {
            this.SupportActionBar.Hide();

            // Slides the bottom bar down by its own height over 100 ms, and FillAfter keeps it in
            // that end position.
            animation = new global::Android.Views.Animations.TranslateAnimation(
                0,
                0,
                0,
                linearLayout.Height
            );

            animation.Duration = 100;
            animation.FillAfter = true;
            // The bar and the thumbnails are made invisible only after the slide ends, so the
            // movement stays visible.
            animation.AnimationEnd += (object sender, global::Android.Views.Animations.Animation.AnimationEndEventArgs e) =>
            {
                linearLayout.Visibility = ViewStates.Invisible;
                this.pDFThumbView.Visibility = ViewStates.Invisible;
            };

            linearLayout.StartAnimation(animation);
        }
        else
        {
            this.SupportActionBar.Show();

            // The reverse slide starts one bar height below and ends at the bar's normal place.
            animation = new global::Android.Views.Animations.TranslateAnimation(
                0,
                0,
                linearLayout.Height,
                0
            );

            animation.Duration = 100;
            animation.FillAfter = true;

            animation.AnimationEnd += (object sender, global::Android.Views.Animations.Animation.AnimationEndEventArgs e) =>
            {
                linearLayout.Visibility = ViewStates.Visible;
                this.pDFThumbView.Visibility = ViewStates.Visible;
            };

            linearLayout.StartAnimation(animation);
        }
    }

    private void InitPdfReader(double startPositionInBook)
    {
        trace.Log("Initializing pdf");

        // Without a file path no seek handler is attached, so dragging the bar then only moves the
        // thumb.
        if (string.IsNullOrWhiteSpace(ViewModel.FilePath))
        {
            return;
        }

        this.readProgressSeekBar.StopTrackingTouch += (object sender, SeekBar.StopTrackingTouchEventArgs e) =>
        {
            DisplayPercent();

            // Progress can equal PageCount, which is one past the last zero-based page; with 250
            // pages a drag to the end opens page 249.
            if (this.readProgressSeekBar.Progress >= this.document.PageCount)
            {
                this.pDFLayoutView.PDFGotoPage(this.document.PageCount - 1);
            }
            else
            {
                this.pDFLayoutView.PDFGotoPage(this.readProgressSeekBar.Progress);
            }

            // The percent uses integer division: with 250 pages, page 125 gives 50 percent. The
            // page size is 100.0/Max percent, so it stays above 0 when Max is over 100.
            this.ViewModel.OnPageTurned(this.readProgressSeekBar.Progress, (this.readProgressSeekBar.Progress * 100 / this.readProgressSeekBar.Max), (100.0 / this.readProgressSeekBar.Max));
        };
    }

    private void DisplayPercent()
    {
        // Returns early while Max is zero or negative, so no percent is shown then.
        if (readProgressSeekBar.Max <= 0)
            return;

        // Integer percent based on PageCount; page 37 of 250 gives 3700 / 250, shown as 14%.
        var percent = (readProgressSeekBar.Progress * 100) / this.document.PageCount;

        percentText.Text = $"{percent}%";
    }

    private void EnterFullscreen()
    {
        Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
    }

    #endregion

    #region PDF

    public void OnPDFAnnotTapped(int p0, Page.Annotation p1)
    {

    }

    public void OnPDFBlankTapped()
    {
        // A tap on an empty area toggles the reader's toolbars and thumbnails.
        this.OnTap();
    }

    public bool OnPDFDoubleTapped(float p0, float p1)
    {
        return true;
    }

    public void OnPDFLongPressed(float p0, float p1)
    {

    }

    public void OnPDFOpen3D(string p0)
    {

    }

    public void OnPDFOpenAttachment(string p0)
    {

    }

    public void OnPDFOpenJS(string p0)
    {

    }

    public void OnPDFOpenMovie(string p0)
    {

    }

    public void OnPDFOpenSound(int[] p0, string p1)
    {

    }

    public void OnPDFOpenURI(string p0)
    {

    }

    public void OnPDFPageChanged(int p0)
    {
        // Keeps the seek bar, the percent label, the thumbnail strip and the view model on the
        // page the layout view reports.
        this.readProgressSeekBar.Progress = p0;

        DisplayPercent();
        this.pDFThumbView.ThumbGotoPage(p0);
        // Same figures as the seek bar handler; with Max 200 and page 50 this sends 50, 25 percent
        // and a page size of 0.5.
        this.ViewModel.OnPageTurned(this.readProgressSeekBar.Progress, (this.readProgressSeekBar.Progress * 100 / this.readProgressSeekBar.Max), (100.0 / this.readProgressSeekBar.Max));
    }

    public void OnPDFPageDisplayed(Canvas p0, ILayoutViewVPage p1)
    {

    }

    public void OnPDFPageModified(int p0)
    {

    }

    public void OnPDFPageRendered(ILayoutViewVPage p0)
    {

    }

    public void OnPDFSearchFinished(bool p0)
    {

    }

    public void OnPDFSelectEnd(string p0)
    {

    }

    public void OnPDFZoomEnd()
    {

    }

    public void OnPDFZoomStart()
    {

    }

    public void OnPageClicked(int p0)
    {
        // A page picked in the thumbnail strip is opened in the main layout view.
        this.pDFLayoutView.PDFGotoPage(p0);
    }

    public void DidChangePage(int p0)
    {

    }

    public void DidCloseReader()
    {

    }

    public void DidSearchTerm(string p0, bool p1)
    {

    }

    public void DidShowReader()
    {

    }

    public void OnAnnotTapped(Page.Annotation p0)
    {

    }

    public void OnBlankTapped(int p0)
    {

    }

    public void OnDoubleTapped(int p0, float p1, float p2)
    {

    }

    public void OnLongPressed(int p0, float p1, float p2)
    {

    }

    public void WillCloseReader()
    {

    }

    public void WillShowReader()
    {

    }


    #endregion
}
}
