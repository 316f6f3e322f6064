/*
 * Maps a book position, in thousandths, to a chapter and word offset, and filters page-turn events
 * before they reach the display callback. Goto checks that word counts exist and stores the
 * requested position in loaddingProgress, which later page turns consume. iteration counts recent
 * turns so that some turns after a jump or a single-page chapter are not displayed.
 */
using EpubDotNet.Core.Helpers;
using EpubSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EpubDotNet.Core.Services
{
    [Serializable]
    public class ReadingProgressService : IReaderEventsHandler
    {
        internal IWordCountService wordCountService;
        internal Action<ReadingState> displayProgress;
        /// <summary>
        /// Pending target position from Goto, in thousandths; null when no jump is pending.
        /// </summary>
        internal float? loaddingProgress;
        /// <summary>
        /// Number of page turns handled since the last reset. Values below 2 keep the pending-jump
        /// and suppression branches active.
        /// </summary>
        internal int iteration;

        public ReadingProgressService(Action<ReadingState> displayProgress, IWordCountService wordCountService)
        {
            this.displayProgress = displayProgress;
            this.wordCountService = wordCountService;
            this.loaddingProgress = null;
            iteration = 0;
        }

        /// <summary>
        /// Position is in thousandths of the book. The loop compares the running total, including
        /// each chapter's count, with the target word. E.g. counts 3000, 8000, 9000 and position 250
        /// give total 20000 and target 5000. The first chapter passes (3000 &lt; 5000), and the
        /// second stops the loop (11000 &gt;= 5000). The result is (20000, ("first IdRef", 3000),
        /// 5000). Item2 is null when the first chapter already reaches the target or the list is
        /// empty.
        /// </summary>
        public static Tuple<float, Tuple<string, int>, int> SpineFromProgress(WordCountItem wordsCount, float position)
        {
            var wordsCountTotal = wordsCount.Sum(x => x.Count);
            // Computed in float and truncated toward zero; for example, 250 * 20001 / 1000 =
            // 5000.25 becomes 5000.
            var progressWordPosition = (int)(position * wordsCountTotal / 1000);

            Tuple<string, int> tuple = null;
            int progress = 0;
            foreach (var item in wordsCount)
            {
                if (progress + item.Count >= progressWordPosition)
                {
                    break;
                }
                progress += item.Count;
                tuple = new Tuple<string, int>(item.IdRef, progress);
            }
            var result = new Tuple<float, Tuple<string, int>, int>(
                wordsCountTotal,
                tuple,
                progressWordPosition
            );

            return result;
        }

        public static ReadingState FindNextStateFromProgress(ReadingState state, float progress)
        {
            var spineInfo = SpineFromProgress(state.WordCount, progress);
            if (spineInfo.Item2 != null)
            {
                var r = spineInfo.Item2;
                // Index of the last chapter that ends before the target word.
                var spineIndex = state.WordCount.FindIndex(x => x.IdRef == r.Item1);
                var rs = new List<Tuple<ReadingState, int>>();
                // Builds one candidate per page index from 0 to SpinePageCount - 2, all in that
                // chapter, each paired with its Progress() value. When SpinePageCount is 1 or
                // less, the list is empty.
                for (int i = 0; i < state.SpinePageCount - 1; i++)
                {
                    var ss  = new ReadingState(state.SpineCount, state.SpinePageCount, i, spineIndex, state.WordCount, state.PrePaginated, state.IdRef, state.ContentCFI);
                    rs.Add(new Tuple<ReadingState, int>(ss, ss.Progress()));
                }

                // The truncated progress is compared against the candidates' Progress values, and
                // Item1 of the selected pair is returned.
                var ni = Helpers.Helpers.findNearestValue<ReadingState>(rs, (int)progress);

                return ni.Item1;
            }

            // When no chapter lies wholly before the target, the input state comes back unchanged.
            return state;
        }

        public void Goto(string epubPath, string password, float position)
        {
            Console.WriteLine("moving {0}", position);
            var wordsCount = wordCountService.GetWordCount(epubPath, password);
            if (wordsCount == null)
            {
                // A null word count from the service is reported as a malformed epub before
                // anything is stored.
                throw new Exception("bad formatted epub");
            }

            var spineInfo = SpineFromProgress(wordsCount, position);
            var spine = spineInfo.Item2;

            // Only the position is stored; OnPageTurned applies it on later turns.
            loaddingProgress = position;
        }

        void IReaderEventsHandler.OnPageTurned(ReadingState state)
        {
            var p = loaddingProgress;
            // Taken when a jump is pending, fewer than two turns have been counted and the book is
            // reflowable. The pending value is cleared only when the chapter has more than one
            // page. displayProgress is not invoked in this branch.
            if (p != null && iteration < 2 && !state.PrePaginated)
            {
                var progress = p.Value;

                if (state.SpinePageCount > 1)
                {
                    loaddingProgress = null;
                }
                FindNextStateFromProgress(state, progress);
                iteration++;
            }
            else if (state.PageIndex <= 0 && state.SpineIndex <= 0)
            {
                iteration++;
                displayProgress.Invoke(state);
            }
            else
            {
                // A reflowable single-page chapter is hidden while iteration is below 2. For
                // example, with iteration at 0, the counter goes 0→1 and 1→2 with nothing shown,
                // and the third such turn resets it to 0 and displays.
                if (iteration < 2 && !state.PrePaginated && state.SpinePageCount <= 1)
                {
                    iteration++;
                    return;
                }

                iteration = 0;
                displayProgress.Invoke(state);
            }
        }
    }
}
