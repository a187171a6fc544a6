namespace Torrimex.iBolt.Common.Interfaces
{
    // The contracts of the component adaptors that iBoltComponentAdaptorInstance creates by
    // reflection from the adaptor's assembly; the studio that uses them calls their members.

    public interface IComponentMetadata { }

    public interface IComponentBuild { }

    public interface IComponentTriggerConfig { }

    public interface IComponentGeneratorConfig { }

    public interface IDDAMConfig { }

    public interface IComponentExpressionContainer { }

    public interface IComponentFindReference { }

    public interface IComponentTextSearch { }
}
