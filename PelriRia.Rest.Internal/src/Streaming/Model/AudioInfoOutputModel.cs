/*
 * Audio product description returned by both audio info calls. It holds the chapter playlist, the
 * total duration and display data such as author, narrator and thumbnail.
 */
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Streaming.Model
{
	public class AudioInfoOutputModel
	{
		public int ProductId { get; set; }

		public IList<AudioChapterOutputModel> PlaylistModel { get; set; }

		public double TotalDuration {get;set;}

		public string Thumbnail { get; set; }

		public string Author { get; set; }

		public string Title { get; set; }

		public bool IsExtract { get; set; }

		public string Narrator { get; set; }

		public int NbParts { get; set; }
	}
}
