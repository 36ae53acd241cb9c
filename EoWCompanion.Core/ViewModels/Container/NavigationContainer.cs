/*
 * Carries navigation parameters together with a callback through which the opened view model can
 * hand a result back to its caller. The one-argument form holds only the callback, and the other
 * two add one or two data values. All three are plain mutable holders; calling ResultAction is
 * left to the receiving code.
 */
using System;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.ViewModels.Container
{
    public class NavigationContainer<TDataPrimary, TDataSecondary, TResult> : NavigationContainer<TResult>
    {
        public TDataPrimary Primary { get; set; }

        public TDataSecondary Secondary { get; set; }

        public NavigationContainer(TDataPrimary primary, TDataSecondary secondary, Action<TResult> resultAction)
            : base(resultAction)
        {
            Primary = primary;
            Secondary = secondary;
        }
    }

    public class NavigationContainer<TData, TResult> : NavigationContainer<TResult>
    {
        public TData Data { get; set; }

        public NavigationContainer(TData data, Action<TResult> resultAction) : base (resultAction)
        {
            Data = data;
        }
    }

    public class NavigationContainer<TResult>
    {
        public Action<TResult> ResultAction { get; set; }

        public NavigationContainer(Action<TResult> resultAction)
        {
            ResultAction = resultAction;
        }
    }
}
