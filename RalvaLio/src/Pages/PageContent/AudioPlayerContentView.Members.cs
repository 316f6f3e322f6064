namespace RalvaLio.Pages.PageContent
{
    public partial class AudioPlayerContentView : BasePageContentView
    {
        public AudioPlayerContentView()
        {
            InitializeComponent();
            ChapterList.ItemTemplate = CreateChapterItemTemplate();
        }

        /// <summary>
        /// The player sends whether its controls are enabled (not busy).
        /// </summary>
        public override void BusyChanged(bool controlsEnabled)
        {
            PlayerControls.IsEnabled = controlsEnabled;
        }

        /// <summary>
        /// A seekable media shows the slider; otherwise the progress bar only shows how far it played.
        /// </summary>
        public void CanSeekChanged(bool canSeek)
        {
            SeekSlider.IsVisible = canSeek;
            ProgressBar.IsVisible = !canSeek;
        }
    }
}
