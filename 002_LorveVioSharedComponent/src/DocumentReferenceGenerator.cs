using System;
using ActiproSoftware.Windows.DocumentManagement;

namespace LorveVio.SharedComponent
{
    /// <summary>
    /// Puts an opened file at the top of the recent-documents list.
    /// </summary>
    public static class DocumentReferenceGenerator
    {
        public enum DocumentType
        {
            SINGLE_FILE,
            SCENE
        }

        /// <summary>
        /// A scene without a description of its own is described as a scene.
        /// </summary>
        public static void AddDocumentReference(RecentDocumentManager manager, string name, string description, string path, DocumentType type)
        {
            DocumentReference reference = new DocumentReference(new Uri(path));
            reference.Name = name;
            reference.Description = (type == DocumentType.SCENE && string.IsNullOrEmpty(description)) ? "EON Experience Scene" : description;
            manager.Add(reference);
        }
    }
}
