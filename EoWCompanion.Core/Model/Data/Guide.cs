/*
 * Maps one row of the "guides" table to a guide whose title, description and group are resolved
 * through GetResourceText and whose body comes from a bundled resource file. Content is loaded
 * anew on every read through ResourceAccess. It first tries a file name prefixed with the current
 * culture's two-letter language code, then the plain name. GetFilterRelevantContent combines the
 * title, description, group and the body run through StripHTML into the searchable text.
 */
using EoWCompanion.Core.Extensions;
using SQLite;
using System.Runtime.CompilerServices;
using System.Text;
using EoWCompanion.Resources;
using System.Globalization;
using System.IO;

namespace EoWCompanion.Core.Model.Data
{
    [Table("guides")]
    public class Guide : SearchableDefaultBaseModel
    {
        #region Attributes

        private string _title;
        private string _description;
        private string _group;

        #endregion

        #region Properties

        [Column("icon")]
        public string Icon { get; set; }

        [Column("title")]
        public string Title
        {
            // A locked guide gets a lock symbol appended, and because the filter text reads Title,
            // the symbol ends up there too.
            get => IsLocked ? $@"{GetResourceText(_title)} 🔒" : GetResourceText(_title);
            set => _title = value;
        }

        [Column("description")]
        public string Description
        {
            get => GetResourceText(_description);
            set => _description = value;
        }

        [Column("group")]
        public string Group
        {
            get => GetResourceText(_group);
            set => _group = value;
        }

        [Column("content_file")]
        public string ContentFile { get; set; }

        public bool IsLocked { get; set; }

        public string Content
        {
            get
            {
                // For example, ContentFile guide.html under a German culture first tries
                // de.guide.html, and a null or empty result falls back to guide.html.
                var content = GetContent(CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower() + "." + ContentFile);
                return string.IsNullOrEmpty(content) ? GetContent(ContentFile) : content;
            }
        }

        [Column("mode")]
        public string Mode { get; set; }

        #endregion

        private string GetContent(string file)
        {
            var stream = ResourceAccess.GetGuideStreamForName(file);

            if (stream == null)
            {
                return null;
            }

            // Disposing the reader also disposes the stream.
            using (var stringReader = new StreamReader(stream))
            {
                return stringReader.ReadToEnd();
            }
        }

        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var filterText = new StringBuilder();
            filterText.AppendLine(Title);
            filterText.AppendLine(Description);
            filterText.AppendLine(Group);
            filterText.AppendLine(Content.StripHTML());

            if (repeatName)
            {
                filterText.AppendLine(Title);
            }
            return filterText.ToString();
        }
    }
}
