/*
 * Tests the disposal helpers and the size selectors imported from DisposableHelpers. A lazy
 * sequence of flag-setting disposables is passed to each of the two dispose-all types, checking
 * that the group holds all three while none is yet disposed, and that disposing the group sets
 * every flag. The selectors are checked by mapping two sizes through F#'s SeqModule.Map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using Avalonia;
using Microsoft.FSharp.Collections;
using Xunit;
using static App.Rx.Disposal.DisposableHelpers;

namespace App.Tests
{
    public class DisposableHelpersTests
    {
        private static IEnumerable<IDisposable> Lazy(bool[] disposed)
        {
            for (var i = 0; i < disposed.Length; i++)
            {
                // A for loop shares one variable across iterations, so without this copy every
                // closure would read i after the loop ends and index past the array.
                var index = i;
                yield return Disposable.Create(() => disposed[index] = true);
            }
        }

        [Fact]
        public void DisposeAllAddsEverySourceToTheGroupAtInvoke()
        {
            var invokers = new Action<IEnumerable<IDisposable>, CompositeDisposable>[]
            {
                (sources, group) => new DisposeAllAction(sources).Invoke(group),
                (sources, group) => new DisposeAllSink(sources).Invoke(group),
            };
            foreach (var invoke in invokers)
            {
                var disposed = new bool[3];
                var group = new CompositeDisposable();

                invoke(Lazy(disposed), group);

                // A count of 3 shows the lazy sequence was fully enumerated by the time Invoke
                // returned.
                Assert.Equal(3, group.Count);
                Assert.DoesNotContain(true, disposed);
                group.Dispose();
                Assert.All(disposed, Assert.True);
            }
        }

        [Fact]
        public void SelectorsMapSizesToWidthsAndHeights()
        {
            var sizes = new[] { new Size(640, 480), new Size(800, 600) };

            // Mapping the sizes 640x480 and 800x600 gives widths 640 and 800, and heights 480 and
            // 600.
            Assert.Equal(new[] { 640.0, 800.0 }, SeqModule.Map(new WidthSelector(), sizes).ToArray());
            Assert.Equal(new[] { 480.0, 600.0 }, SeqModule.Map(new HeightSelector(), sizes).ToArray());
        }
    }
}
