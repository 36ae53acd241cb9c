/*
 * An observable collection of progress entries that exposes a group-level IsDone, which is true
 * when all children are done. Reading the flag computes it from the children. Writing it first
 * asks the user to confirm in a dialog resolved from the MvvmCross IoC container, and then pushes
 * the value to each child. Add subscribes to each child so that a change to the child's IsDone
 * re-raises the group's IsDone. Two instance flags and one static flag keep reads, bulk writes and
 * these notifications from feeding back into each other.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;

    using Acr.UserDialogs;

    using EoWCompanion.Core.Resources;

    using MvvmCross;

    public abstract class ProgressBaseGroup<TEntry> : ObservableCollection<TEntry>
        where TEntry : ProgressBaseModel
    {
        /// <summary>
        /// True while the setter loops over the children. The Add handler then skips raising the
        /// group IsDone once per child.
        /// </summary>
        private bool _isChangingChildElements;

        /// <summary>
        /// Set on every read and cleared 200 ms later. A confirmed write whose continuation runs
        /// while the flag is still set returns without touching the children.
        /// </summary>
        private bool _isGettingGroupDoneValue;

        /// <summary>
        /// Defaults to the collection itself. Subclasses may override it to supply a different set
        /// of entries.
        /// </summary>
        protected virtual IEnumerable<TEntry> Children => this;

        /// <summary>
        /// The flag is static, so it is shared by all groups of the same closed TEntry type. It is
        /// true during a bulk child write and for 200 ms afterwards.
        /// </summary>
        internal static bool IsChangingChilds { get; private set; }

        public bool IsDone
        {
            get
            {
                try
                {
                    this._isGettingGroupDoneValue = true;
                    // All() returns true for an empty sequence, so an empty group reads as done.
                    return this.Children.All(e => e.IsDone);
                }
                finally
                {
                    // The reset runs on a thread-pool task after a delay, which keeps the flag set
                    // for about 200 ms after the read returns.
                    Task.Run(async () =>
                    {
                        await Task.Delay(200);
                        this._isGettingGroupDoneValue = false;
                    });
                }
            }

            set
            {
                // Nothing is shown when the requested value already equals the computed state.
                if (this.Children.All(e => e.IsDone) == value)
                {
                    return;
                }
                
                // The setter returns before the user answers. FromCurrentSynchronizationContext
                // runs the continuation on the caller's context, so the child updates and
                // notifications happen there.
                Mvx.IoCProvider.Resolve<IUserDialogs>().ConfirmAsync(new ConfirmConfig
                                                                         {
                                                                             Title = AppResources.AlertDialog_Title_SecurityQuestion,
                                                                             Message = AppResources.ProgressBaseGroup_IsDone_Set_SecurityQuestion,
                                                                             OkText = AppResources.AlertDialog_Action_Yes,
                                                                             CancelText = AppResources.AlertDialog_Action_No
                                                                         }).ContinueWith(async (r) =>
                {
                    // r is the finished ConfirmAsync task, and awaiting it yields the user's yes
                    // or no.
                    if (await r)
                    {
                        try
                        {
                            if (this._isGettingGroupDoneValue)
                            {
                                return;
                            }

                            // Both flags are set before the loop, so the per-child handlers
                            // registered in Add stay silent.
                            ProgressBaseGroup<TEntry>.IsChangingChilds = true;
                            this._isChangingChildElements = true;
                            foreach (var child in this.Children)
                            {
                                child.IsDone = value;
                            }
                        }
                        finally
                        {
                            this._isChangingChildElements = false;
                            // The instance flag is cleared at once, but the static flag stays true
                            // for another 200 ms.
                            await Task.Delay(200);
                            ProgressBaseGroup<TEntry>.IsChangingChilds = false;
                        }
                    }
                    else
                    {
                        // On "No" the unchanged value is re-announced, so that bound views re-read
                        // it.
                        this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(this.IsDone)));
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        /// <summary>
        /// new hides the base Add. Items added through a Collection&lt;T&gt; or
        /// ObservableCollection&lt;T&gt; reference are stored but get no handler.
        /// </summary>
        public new void Add(TEntry item)
        {
            item.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(this.IsDone) && !_isChangingChildElements)
                    {
                        this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(this.IsDone)));
                    }
                };

            base.Add(item);
        }
    }
}
