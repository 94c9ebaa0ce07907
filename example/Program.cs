using System;
using System.Linq;
using System.Reactive.Disposables;
using Avalonia;
using Microsoft.FSharp.Collections;
using static App.Rx.Disposal.DisposableHelpers;

namespace App.Example
{
    /// <summary>
    /// Takes sizes such as 640,480 as arguments, groups one disposable per size, then prints their
    /// widths and heights.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var sizes = args.Select(Size.Parse).ToArray();
            var group = new CompositeDisposable();
            new DisposeAllAction(args.Select(arg => Disposable.Create(() => Console.WriteLine($"disposed {arg}")))).Invoke(group);
            Console.WriteLine($"group: {group.Count}");
            group.Dispose();
            Console.WriteLine($"widths: {string.Join(" ", SeqModule.Map(new WidthSelector(), sizes))}");
            Console.WriteLine($"heights: {string.Join(" ", SeqModule.Map(new HeightSelector(), sizes))}");
        }
    }
}
