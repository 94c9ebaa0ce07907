/*
 * Wraps small C# actions as F# function objects so that F# sequence functions can call them. Each
 * *All class holds a sequence of disposables. When it is invoked with a CompositeDisposable, it
 * walks that sequence with SeqModule.Iterate and hands every item to a per-item function, which
 * calls DisposeWith with that same group. The two size selectors turn an Avalonia Size into its
 * width or height for F# code that expects an FSharpFunc<Size, double>.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using Avalonia;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace App.Rx.Disposal
{
    internal static class DisposableHelpers
    {
        internal sealed class DisposeWithGroup : FSharpFunc<IDisposable, Unit>
        {
            public CompositeDisposable disposables;

            internal DisposeWithGroup(CompositeDisposable disposables)
            {
                this.disposables = disposables;
            }

            /// <summary>
            /// Returns null because compiled F# code represents the unit value as null.
            /// </summary>
            public override Unit Invoke(IDisposable x)
            {
                x.DisposeWith(disposables);
                return null;
            }
        }

        internal sealed class DisposeAllAction
        {
            /// <summary>
            /// The sequence is not read until Invoke runs. Each Invoke enumerates it again, and an
            /// empty sequence adds nothing to the group.
            /// </summary>
            public IEnumerable<IDisposable> Sources;

            public DisposeAllAction(IEnumerable<IDisposable> sources)
            {
                Sources = sources;
            }

            internal void Invoke(CompositeDisposable disposables)
            {
                // A fresh per-item function is built on every call, so it carries the group passed
                // to this call.
                SeqModule.Iterate(new DisposeWithGroup(disposables), Sources);
            }
        }

        internal sealed class DisposeWithSink : FSharpFunc<IDisposable, Unit>
        {
            public CompositeDisposable disposables;

            internal DisposeWithSink(CompositeDisposable disposables)
            {
                this.disposables = disposables;
            }

            public override Unit Invoke(IDisposable x)
            {
                x.DisposeWith(disposables);
                return null;
            }
        }

        internal sealed class DisposeAllSink
        {
            public IEnumerable<IDisposable> Sources;

            public DisposeAllSink(IEnumerable<IDisposable> sources)
            {
                Sources = sources;
            }

            internal void Invoke(CompositeDisposable disposables)
            {
                // Iterate visits items in sequence order, calling DisposeWith on each one with
                // this group.
                SeqModule.Iterate(new DisposeWithSink(disposables), Sources);
            }
        }

        internal sealed class WidthSelector : FSharpFunc<Size, double>
        {
            internal WidthSelector()
            {
            }

            /// <summary>
            /// Only reads Width, so an F# map over sizes gets a sequence of widths.
            /// </summary>
            public override double Invoke(Size s)
            {
                return s.Width;
            }
        }

        internal sealed class HeightSelector : FSharpFunc<Size, double>
        {
            internal HeightSelector()
            {
            }

            public override double Invoke(Size s)
            {
                return s.Height;
            }
        }
    }
}
