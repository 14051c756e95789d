/*
 * Wraps one road network file as plain content. The constructor deserializes the file, marks its
 * alias list as plain and registers that list with the shared alias provider. Reload replaces the
 * network with a fresh deserialization, unregistering and disposing the old one first. Unload and
 * a failed Reload mark the content invalid through the IsValid setter. That setter unregisters and
 * disposes the network, clears it and raises PropertyChanged so owners can drop this instance.
 */
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Schema;

namespace torneTec.ModelDesk.RoadGenerator
{
	class PlainContentImpl : IPlainContent, INotifyPropertyChanged
	{
		#region Member

		private RoadNetwork plainContent;
		private readonly string filePath;
		/// <summary>
		/// Starts true and is only ever set to false here, so an instance that has turned invalid
		/// stays invalid.
		/// </summary>
		private bool isValid = true;

		#endregion
		#region Life Cycle Management

		public PlainContentImpl(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
			{
				throw new ArgumentOutOfRangeException(nameof(filePath));
			}

			this.filePath = filePath;
			this.plainContent = RoadNetwork.DeSerializeRoadNetwork(this.filePath);

			if (this.plainContent != null)
			{
				this.plainContent.AliasList.SetIsPlain(true);
				AliasProviderAdapter.Instance.Add(this.plainContent.AliasList);
			}
			else
			{
				throw new XmlSchemaValidationException(this.filePath);
			}
		}

		#endregion
		#region IPlainContent Members

		public PlainContentResult Download()
		{
			// Download still runs when content is missing or invalid. A successful download gives
			// DownloadExecuted; otherwise the result is NotPlain if content is missing or invalid,
			// else Failed.
			var result = PlainContentResult.Failed;

			if (this.plainContent == null || !this.IsValid)
			{
				result = PlainContentResult.NotPlain;
			}

			if (DownloadHelper.Download(this.plainContent, this.filePath))
			{
				result = PlainContentResult.DownloadExecuted;
			}
			return result;
		}

		public bool Reload()
		{
			if (RoadNetwork.IsValid(this.filePath))
			{
				// The old alias list is unregistered before disposing, so the provider keeps no
				// list of a disposed network.
				if (this.plainContent != null)
				{
					AliasProviderAdapter.Instance.Remove(this.plainContent.AliasList);
				}
				this.plainContent?.Dispose();

				this.plainContent = RoadNetwork.DeSerializeRoadNetwork(this.filePath);

				if (this.plainContent != null)
				{
					this.plainContent.AliasList.SetIsPlain(true);
					AliasProviderAdapter.Instance.Add(this.plainContent.AliasList);
					return true;
				}
				// A file that passes validation but still fails to deserialize marks the content
				// invalid, which raises PropertyChanged and returns false.
				this.IsValid = false;

				return this.IsValid;
			}

			Unload();
			return false;
		}

		public bool Unload()
		{
			this.IsValid = false;
			return true;
		}

		#endregion
		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
		#region Properties

		public torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces.ExperimentContentType ContentType
		{
			get { return torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces.ExperimentContentType.Road; }
		}

		public string Name
		{
			get
			{
				return System.IO.Path.GetFileNameWithoutExtension(this.filePath);
			}
		}

		public bool IsValid
		{
			get { return this.isValid; }
			private set
			{
				// Only a real change acts, so repeated false assignments dispose once and raise
				// one notification.
				if (value != this.isValid)
				{
					this.isValid = value;

					if (this.plainContent != null)
					{
						AliasProviderAdapter.Instance.Remove(this.plainContent.AliasList);
					}
					this.plainContent?.Dispose();
					this.plainContent = null;

					OnPropertyChanged(nameof(this.IsValid));
				}
			}
		}

		#endregion
		#region Trigger

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
