/*
 * Pairs a display text with a typed value for one combo box entry; two entries are equal only when
 * both text and value match, and the hash mixes those same two fields.
 */
using EdmLib;
using CylaNor.SDK.EPDM.Extensions;
using System;
using System.Collections.Generic;

namespace CylaNor.SDK.EPDM.Windows.DataSources
{
	public class ComboBoxDataItem<T> : IEquatable<ComboBoxDataItem<T>>
	{
		// ReSharper disable once UnusedAutoPropertyAccessor.Global
		public string Text { get; set; }

		public T Value { get; set; }

		public ComboBoxDataItem(string text, T value)
		{
			Text = text;
			Value = value;
		}

		public bool Equals(ComboBoxDataItem<T> other)
		{
			// Value goes through the default comparer for T, so two null values count as equal.
			return other != null && Text == other.Text && EqualityComparer<T>.Default.Equals(Value, other.Value);
		}

		public override bool Equals(object other)
		{
			return Equals(other as ComboBoxDataItem<T>);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Seed 17 and factor 23 mix the two hashes; unchecked lets the product wrap on
				// overflow instead of throwing.
				int hash = 17;
				hash = hash * 23 + Text.GetHashCode();
				hash = hash * 23 + Value.GetHashCode();
				return hash;
			}
		}
	}
}
