/*
 * Loads every group and user of a vault into one sorted list that forms can bind to, search by
 * kind with id or name, or export as a DataTable. Each entry holds kind, id, name and icon, and
 * can be written as a "Kind:Id" string and later resolved back against the vault.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using CylaNor.SDK.EPDM.Resources;
using EdmLib;
using CylaNor.SDK.EPDM.Extensions;

namespace CylaNor.SDK.EPDM.Windows.DataSources
{
	public class UserOrGroupDataSource : Component, IListSource
	{
		#region Public properties
		public int Count => Items.Count;
		/// <seealso cref="List{T}"/>
		/// <seealso cref="UserOrGroupItem"/>
		public List<UserOrGroupItem> Items { get; private set; } = new List<UserOrGroupItem>();
		#endregion
		#region Constructors
		public UserOrGroupDataSource(IEdmVault11 vault)
		{
			// Groups and users are added before one sort, so the final order comes from CompareTo
			// alone: all groups first, then all users, each by name.
			Items.AddRange(vault.GetGroups().Select(group => new UserOrGroupItem(group)));
			Items.AddRange(vault.GetUsers().Select(user => new UserOrGroupItem(user)));
			Items.Sort();
		}
		#endregion
		#region Public functions
		/// <seealso cref="UserOrGroupItem"/>
		/// <seealso cref="FindByName"/>
		/// <seealso cref="List{T}.Find(Predicate{T})"/>
		public UserOrGroupItem FindById(UserOrGroupItem.UserOrGroupKind kind, int id)
		{
			// List.Find gives the first match or null when none has this kind and id.
			return Items.Find(item => item.Kind == kind && item.Id == id);
		}
		/// <seealso cref="UserOrGroupItem"/>
		/// <seealso cref="FindById"/>
		/// <seealso cref="List{T}.Find(Predicate{T})"/>
		public UserOrGroupItem FindByName(UserOrGroupItem.UserOrGroupKind kind, string name)
		{
			return Items.Find(item => item.Kind == kind && item.Name == name);
		}
		/// <seealso cref="UserOrGroupItem"/>
		/// <seealso cref="List{T}"/>
		/// <seealso cref="string"/>
		public List<string> Names()
		{
			return Items.Select(item => item.Name).ToList();
		}
		/// <summary>
		/// Creates a <see cref="DataTable"/> containing all the datasource's items.
		/// </summary>
		/// <returns>Returns a newly created <see cref="DataTable"/> containing all the datasource's items.</returns>
		/// <seealso cref="DataColumn"/>
		/// <seealso cref="DataTable"/>
		/// <remarks>
		/// <para lang="de">
		/// Erstellt eine <see cref="DataTable"/> mit den Inhalten der Datenquelle.
		/// </para>
		/// </remarks>
		public DataTable ToTable()
		{
			DataTable result = new DataTable("UserOrGroupDataSource")
			{
				Columns =
				{
					new DataColumn(PdmColumn.UserOrGroupKindAndName, typeof(string)),
					new DataColumn(PdmColumn.UserOrGroupKind, typeof(string)),
					new DataColumn(PdmColumn.UserOrGroupId, typeof(int)),
					new DataColumn(PdmColumn.UserOrGroupName, typeof(string)),
					new DataColumn(PdmColumn.UserOrGroupIcon, typeof(Image))
				}
			};
			foreach (var item in Items)
			{
				var row = result.NewRow();
				// Gives one text key that tells groups and users apart, e.g. a group named Admins
				// becomes "Group:Admins".
				row[PdmColumn.UserOrGroupKindAndName] = $"{item.Kind}:{item.Name}";
				row[PdmColumn.UserOrGroupKind] = item.Kind.ToString();
				row[PdmColumn.UserOrGroupId] = item.Id;
				row[PdmColumn.UserOrGroupName] = item.Name;
				row[PdmColumn.UserOrGroupIcon] = item.Icon;
				result.Rows.Add(row);
			}
			return result;
		}
		#endregion
		#region IListSource
		/// <summary>
		/// False tells binding that GetList returns the items themselves, not a list of lists.
		/// </summary>
		bool IListSource.ContainsListCollection => false;
		IList IListSource.GetList()
		{
			// BindingList wraps the Items list rather than copying it, so edits through the
			// binding show up in Items.
			return new BindingList<UserOrGroupItem>(Items);
		}
		#endregion
	}

	public class UserOrGroupItem : IComparable<UserOrGroupItem>
	{
		#region Public properties
		public enum UserOrGroupKind { Group, User }
		public UserOrGroupKind Kind { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
		public string Text => Name;
		public Image Icon { get; set; }
		#endregion
		#region Constructors
		/// <summary>
		/// Defaults to an empty group with id 0.
		/// </summary>
		public UserOrGroupItem()
		{
			Kind = UserOrGroupKind.Group;
			Id = 0;
			Name = "";
			Icon = Icons.Group.ToBitmap();
		}

		public UserOrGroupItem(IEdmUserGroup7 group)
		{
			Kind = UserOrGroupKind.Group;
			Id = group.ID;
			Name = group.Name;
			Icon = Icons.Group.ToBitmap();
		}

		public UserOrGroupItem(IEdmUser7 user)
		{
			Kind = UserOrGroupKind.User;
			Id = user.ID;
			Name = user.Name;
			Icon = Icons.User.ToBitmap();
		}
		#endregion
		public override string ToString()
		{
			return Name;
		}

		public string ToIdString()
		{
			// A user with id 5 gives "User:5", the form FromIdString reads.
			return $"{Kind}:{Id}";
		}

		public static UserOrGroupItem FromIdString(IEdmVault11 pdmVault, string idString)
		{
			// Input without a colon, an unknown kind name or a non-numeric id makes these steps
			// throw, not return null.
			string[] splitString = idString.Split(':');
			var kind = (UserOrGroupKind)Enum.Parse(typeof(UserOrGroupKind), splitString[0]);
			int id = int.Parse(splitString[1]);
			if (kind == UserOrGroupKind.User)
			{
				// Only a found user that is also IEdmUser9 passes the pattern, otherwise the
				// method falls through to null.
				if (pdmVault.GetUsers().FirstOrDefault(u => u.ID == id) is IEdmUser9 user)
				{
					return new UserOrGroupItem(user);
				}
			}
			else
			{
				var group = pdmVault.GetGroups().FirstOrDefault(u => u.ID == id);
				if (group != null)
				{
					return new UserOrGroupItem(group);
				}
			}
			// Reached when no user or group in the vault has the parsed id.
			return null;
		}

		#region IComparable<UserOrGroupItem>
		public int CompareTo(UserOrGroupItem other)
		{
			// A null entry sorts before every item.
			if (other == null)
				return 1;

			if (Kind != other.Kind)
				return Kind - other.Kind;

			return Name.CompareTo(other.Name);
		}
		#endregion
	}
}
