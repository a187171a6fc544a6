/*
 * Pairs a form model type with a single-character model attribute.
 */
using System;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Repositories.Models
{
    public class ModelDescription
    {
        public ModelType FormModelType { get; set; }
        public Char ModelAttr { get; set; }
    }
}
