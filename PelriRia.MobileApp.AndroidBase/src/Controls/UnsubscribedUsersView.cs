/*
 * A title-less dialog built from a CountryConfigPopupModel. It shows a header, optional top and
 * bottom texts, and one button per model entry; each button opens the device's SMS app with a
 * number and a prefilled code. The constructor stores the model and casts the context to Activity,
 * which is later used to create extra buttons and start the SMS intent.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using PelriRia.MobileApp.AndroidBase.Services;
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.AndroidBase.Controls
{
	public class UnsubscribedUsersView : Android.App.Dialog
	{
		private TextView _textviewHeader;
		private TextView _textviewDescription;
		private TextView _textviewBottomDescription;
		private Button _buttonModel;
		public Activity Instance { get; set; }
		CountryConfigPopupModel baseModel;

		protected override void OnCreate(Bundle bundle)
		{
			// Android requires window features to be requested before any content is set.
			this.Window.RequestFeature(WindowFeatures.NoTitle);
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.NoneSubscribersView);

			_textviewHeader = FindViewById<TextView>(Resource.Id.txtV_header);
			_textviewHeader.Text = baseModel.Title;


			_textviewDescription = FindViewById<TextView>(Resource.Id.txtV_descrition);
			// An empty list hides the text but keeps its space in the layout, because Invisible is
			// used rather than Gone.
			if (!baseModel.TopText.Any())
			{
				_textviewDescription.Visibility = ViewStates.Invisible;
			}
			else
			{
				// Each entry becomes its own line.
				_textviewDescription.Text = string.Join("\n", baseModel.TopText);
			}


			_textviewBottomDescription = FindViewById<TextView>(Resource.Id.txtV_BottomDecription);
			if (!baseModel.BottomText.Any())
			{
				_textviewBottomDescription.Visibility = ViewStates.Invisible;
			}
			else
			{
				_textviewBottomDescription.Text = string.Join("\n", baseModel.BottomText);
			}


			var subButtons = (LinearLayout)FindViewById(Resource.Id.layout_btn_sub);
			_buttonModel = FindViewById<Button>(Resource.Id.btn_dailyPass);
			if (!baseModel.Buttons.Any())
			{
				// Gone removes the button and its space. The loop below is skipped as well, so no
				// buttons are shown.
				_buttonModel.Visibility = ViewStates.Gone;
			}
			else
			{
				_buttonModel.Text = baseModel.Buttons.ElementAt(0).Text;
				_buttonModel.Click += async (sender, args) =>
				{
					this.RedirectToDefaultSmsApp(baseModel.Buttons.ElementAt(0).SmsPhoneNumber, baseModel.Buttons.ElementAt(0).SmsCode);

				};

				// Entry 0 reuses the button from the layout, so copies start at index 1. Three
				// entries give the layout button plus two added copies that take its size,
				// background and colours.
				for (int i = 1; i < baseModel.Buttons.Count(); i++)
				{
					// Declared inside the loop, so each click handler captures its own entry and
					// not the last one.
					var btninfo = baseModel.Buttons.ElementAt(i);
					var b = new Button(Instance);
					b.Text = btninfo.Text;
					b.LayoutParameters = _buttonModel.LayoutParameters;
					b.Background = _buttonModel.Background;
					b.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
					b.TextAlignment = _buttonModel.TextAlignment;
					b.SetMaxWidth(_buttonModel.MaxWidth);
					b.SetTextColor(_buttonModel.TextColors);
					b.Click += async (sender, args) =>
					{
						this.RedirectToDefaultSmsApp(btninfo.SmsPhoneNumber, btninfo.SmsCode);
					};
					subButtons.AddView(b);
				}
			}

		}

		private void RedirectToDefaultSmsApp(string number, string text)
		{
			// SENDTO with an smsto: URI targets SMS apps, and the sms_body extra prefills the
			// message text.
			var smsIntent = new Intent(Intent.ActionSendto);
			smsIntent.SetData(Android.Net.Uri.Parse("smsto:" + number));
			smsIntent.PutExtra("sms_body", text);
			Instance.StartActivity(smsIntent);
		}

		/// <summary>
		/// The cast throws if the context is not an Activity.
		/// </summary>
		public UnsubscribedUsersView(Android.Content.Context context, CountryConfigPopupModel popupModel) : base(context)
		{
			this.baseModel = popupModel;
			this.Instance = (Activity)context;
		}
	}
}
