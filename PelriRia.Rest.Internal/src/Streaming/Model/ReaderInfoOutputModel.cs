using System;
using System.Collections.Generic;
using System.Linq;

namespace PelriRia.Rest.Internal.Streaming.Model
{
	public class TextResx
	{
		public string Extract { get; set; }
	}

	public class HtmlModelInfo
	{
		public bool LoadFont { get; set; }
	}

	public class DocumentModelInfo
	{
		public string DocumentType { get; set; }
	}


	public class LeadSharingInfoModel
	{
		public bool Enable { get; set; }

		public Guid CampaignId { get; set; }

	}

	/// <summary>
	/// The constructor takes its arguments in the order flash, html, image, which is not the order
	/// in which the properties are declared.
	/// </summary>
	public class ReaderCapacities
	{
		public ReaderCapacities(bool flash, bool html, bool image)
		{
			Html = html;
			Image = image;
			Flash = flash;
		}
		public bool Html { get; set; }
		public bool Flash { get; set; }
		public bool Image { get; set; }
	}

	public class DownloadRightInfoModel
	{
		public bool Display { get; set; }
		public bool Enable { get; set; }
	}

	/// <summary>
	/// Download starts as a non-null object, so callers can read Rights.Download without a null
	/// check.
	/// </summary>
	public class RightInfoModel
	{
		public RightInfoModel()
		{
			Download = new DownloadRightInfoModel();
		}

		public DownloadRightInfoModel Download { get; set; }
		
		public bool Reading { get; set; }
	}

	/// <summary>
	/// The constructor fills every nested object and collection with a non-null default. A
	/// reader-info call that fails still returns an instance that is safe to walk.
	/// </summary>
	public class ReaderInfoOutputModel
	{
		public ReaderInfoOutputModel()
		{
			// By default lead sharing is off and CampaignId is Guid.Empty.
			LeadSharing = new LeadSharingInfoModel
			{
				Enable = false,
				CampaignId = Guid.Empty
			};
			Offers = Enumerable.Empty<string>();
			PreviewPages = Enumerable.Empty<int>();
			I18n = new TextResx();
			Document = new DocumentModelInfo();
			Capacities = new ReaderCapacities(false, false, false);
			// Fonts load by default. Every reader capacity starts as false.
			Html = new HtmlModelInfo { LoadFont = true };
			Rights = new RightInfoModel();
			// The default number of parts is 200 until the server sends a value.
			NbPart = 200;
		}
		/// <summary>
		/// True if the product is free to access (official doc)
		/// </summary>
		public bool IsPublic { get; set; }


		/// <summary>
		/// True if the product is totally free
		/// </summary>
		public bool IsFree { get; set; }

		/// <summary>
		/// The product price
		/// </summary>
		public string Price { get; set; }


		public IEnumerable<string> Offers { get; set; }


		/// <summary>
		/// Preview  
		/// </summary>

		public IEnumerable<int> PreviewPages { get; set; }

		/// <summary>
		/// Height/width ratio of the first page. Used for preview loading with streaming.
		/// </summary>

		public double Ratio { get; set; }


		/// <summary>
		/// The number of page of the document. Used for preview loading with streaming.
		/// </summary>

		public int NbPages { get; set; }



		/// <summary>
		/// Number of parts in the extract. Usefull only if the document.type is an extract
		/// </summary>
		public int NbPart { get; set; }

		/// <summary>
		/// Used for reading document with flash or html(image)
		/// </summary>

		public double[] PagesRatio { get; set; }


		public string Title { get; set; }


		/// <summary>
		/// The status of the product : deploying or deployed
		/// </summary>
		public string Status { get; set; }


		/// <summary>
		/// The url of the thumbnails.
		/// </summary>
		public string ImageProductUrl { get; set; }

		/// <summary>
		/// Allow streaming for this product.
		/// False : documents not yet migrated for this product.
		/// 
		/// </summary>
		public bool AllowStreaming { get; set; }

		/// <summary>
		/// The version number of the document to use for streaming calls (css + pages). Needed for cache control
		/// If null, do not make a streaming ajax call
		/// </summary>

		public int? StreamingVersion { get; set; }


		/// <summary>
		/// The reader capacities availables for this document
		/// </summary>
		public ReaderCapacities Capacities { get; set; }

		/// <summary>
		/// I18n resources
		/// </summary>
		public TextResx I18n { get; set; }


		/// <summary>
		/// The type of the document : "book", "extract", "un-readable"... ? (@see DocumentType)
		/// </summary>

		public DocumentModelInfo Document { get; set; }


		/// <summary>
		/// Html configuration
		/// </summary>
		public HtmlModelInfo Html { get; set; }

		public LeadSharingInfoModel LeadSharing { get; set; }

		/// <summary>
		/// Define what can do the current user depending on what was explicitly set in SellingRigthsRibbonConfigurationModel.cs and the document current state
		/// </summary>
		public RightInfoModel Rights { get; set; }
	}

	/// <summary>
	/// One block of inter-page data, together with the page indices it covers.
	/// </summary>
	public class ReaderInterPageOutputModel
	{
		public string Data { get; set; }
		///The corresponding set of page.
		public IEnumerable<int> Pages { get; set; }
	}
}
