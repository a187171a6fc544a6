/*
 * Contract for one property of an environment element. It extends IComparable so properties can be
 * sorted. Value is an untyped object, while DefaultValue, Encrypted and ValueBlob are strings.
 */
using System;

namespace EnvironmentEditorLib.EnvironmentData
{
    public interface IEnvironmentElementProperty : IComparable
    {
        int Id { get; set; }
        string Name { get; set; }
        int Length { get; set; }
        object Value { get; set; }
        string Description { get; set; }
        string ParentElementId { get; set; }
        string ActualPath { get; set; }
        bool IsDirty { get; set; }
        string DefaultValue { get; set; }
        string Encrypted { get; set; }
        string ValueBlob { get; set; }
        int DisplaySequenceID { get; set; }
    }
}
