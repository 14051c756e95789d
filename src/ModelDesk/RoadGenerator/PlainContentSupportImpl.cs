/*
 * Keeps one plain road content per file name so that repeated loads share an instance. Load
 * resolves the name to an absolute path and returns the cached entry when there is one. Otherwise
 * it builds a PlainContentImpl, subscribes to its PropertyChanged and caches it, and a failed
 * construction yields null. When an instance reports IsValid turned false, the handler
 * unsubscribes and drops it, so the next Load deserializes the file afresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Schema;

using torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces;
using IPlainContent = torneTec.ModelDesk.ProjectAccessInterfaces.Interfaces.IPlainContent;

namespace torneTec.ModelDesk.RoadGenerator
{
	class PlainContentSupportImpl : IPlainContentSupport
	{
		#region Member

		/// <summary>
		/// Keyed by file name without extension, so dir1/Road.ext and dir2/Road.ext share one
		/// entry, and the second Load returns the first instance.
		/// </summary>
		private readonly Dictionary<string, IPlainContent> loadedRoads;

		#endregion
		#region Life Cycle Management

		public PlainContentSupportImpl()
		{
			this.loadedRoads = new Dictionary<string, IPlainContent>();
		}

		#endregion
		#region IPlainContentSupport Members

		public ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces.ExperimentContentType ContentType => ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces.ExperimentContentType.Road;

		public IPlainContent Load(string name)
		{
			string filePath = DownloadHelper.GetAbsolutePath(name);

			// An empty path skips the cache and makes the constructor throw, which ends in null.
			if (!string.IsNullOrEmpty(filePath) && this.loadedRoads.ContainsKey(Path.GetFileNameWithoutExtension(filePath)))
			{
				return this.loadedRoads[Path.GetFileNameWithoutExtension(filePath)];
			}

			try
			{
				PlainContentImpl plainContent = new PlainContentImpl(filePath);
				plainContent.PropertyChanged += PlainContentOnPropertyChanged;

				this.loadedRoads.Add(plainContent.Name, plainContent);

				return plainContent;
			}
			catch (ArgumentOutOfRangeException)
			{
				// no path was given
			}
			catch (XmlSchemaValidationException)
			{
				// the class PlainContentImpl raises this exception when DeSerializeRoadNetwork returns null
			}

			return null;
		}
		#endregion
		#region Event Handler

		private void PlainContentOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var plainContent = sender as PlainContentImpl;
			if (plainContent != null && e.PropertyName == "IsValid" && !plainContent.IsValid)
			{
				// if we call Remove from the file system we drop this instance of IPlainContent to
				// create a new instance
				plainContent.PropertyChanged -= PlainContentOnPropertyChanged;
				this.loadedRoads.Remove(plainContent.Name);
			}
		}

		#endregion
	}
}
