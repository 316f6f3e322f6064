/*
 * Serializable bookmark record holding a spine item reference, a content CFI location, a free-text
 * note and a decimal progress value, filled either through its setters or through the all-fields
 * constructor.
 */
using System;

namespace EpubDotNet.Core.Data
{
    [Serializable]
    public class Bookmark
    {
        public int Id { get; set; }

        public string Idref { get; set; }

        public string ContentCFI { get; set; }

        public string Note { get; set; }

        public decimal Progress { get; set; }

        public Bookmark() { }

        public Bookmark(int id, string idref, string contentCFI, string note, decimal progress)
        {
            Id = id;
            Idref = idref;
            Note = note;
            ContentCFI = contentCFI;
            Progress = progress;
        }
    }
}
