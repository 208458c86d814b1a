/*
 * Base class that gives models INotifyPropertyChanged support through SetProperty and
 * OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace InspirePhone.Models
{
	public class ObservableObject : INotifyPropertyChanged
	{
		/// <summary>
		/// Returns false with no side effects when the default comparer finds the values equal.
		/// Otherwise it stores the value, runs onChanged, raises PropertyChanged with the caller's
		/// property name, and returns true.
		/// </summary>
		protected virtual bool SetProperty<T>(ref T backingStore, T value,
			[CallerMemberName]string propertyName = "",
			Action onChanged = null)
		{
			if (EqualityComparer<T>.Default.Equals(backingStore, value))
				return false;

			backingStore = value;
			onChanged?.Invoke();
			OnPropertyChanged(propertyName);
			return true;
		}

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
