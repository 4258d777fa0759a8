// STAND-IN for the commercial ribbon's recent-document list: document references (name, description,
// location) and the manager that keeps the most recent ones first and saves and restores them as XML.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace ActiproSoftware.Windows.DocumentManagement
{
    public interface IDocumentReference
    {
        string Name { get; }
        string Description { get; }
        Uri Location { get; }
    }

    public class DocumentReference : IDocumentReference
    {
        public DocumentReference(Uri location)
        {
            Location = location;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public Uri Location { get; private set; }
    }

    public class RecentDocumentManager
    {
        private const int MaxDocuments = 10;

        public ObservableCollection<IDocumentReference> Documents { get; } = new ObservableCollection<IDocumentReference>();

        /// <summary>Puts the document first; an older entry of the same location and any past the limit go.</summary>
        public void Add(IDocumentReference document)
        {
            foreach (IDocumentReference old in Documents.Where(d => d.Location == document.Location).ToList())
            {
                Documents.Remove(old);
            }
            Documents.Insert(0, document);
            while (Documents.Count > MaxDocuments)
            {
                Documents.RemoveAt(Documents.Count - 1);
            }
        }

        public string Serialize()
        {
            return new XElement("RecentDocuments", Documents.Select(d => new XElement("Document",
                new XAttribute("Name", d.Name ?? ""),
                new XAttribute("Description", d.Description ?? ""),
                new XAttribute("Location", d.Location.AbsoluteUri)))).ToString();
        }

        /// <summary>Replaces the list with the documents of XML written by Serialize.</summary>
        public void Deserialize(string data)
        {
            Documents.Clear();
            foreach (XElement e in XDocument.Parse(data).Root.Elements("Document"))
            {
                Documents.Add(new DocumentReference(new Uri((string)e.Attribute("Location")))
                {
                    Name = (string)e.Attribute("Name"),
                    Description = (string)e.Attribute("Description")
                });
            }
        }
    }
}
