/*
 * Keeps one Program per program Isn for a component in an MRUList, creating it on first request
 * and closing it when removed. CreateProgram builds a one-element TaskPath from the program's
 * header in ProgramsRepository and constructs the Program while the component's global Isn is
 * pushed on StudioDllWrapper.
 */
using System.Collections.Generic;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Bridge;


namespace TorriMex.Studio.Program
{
    public class ProgramFactory
    {
        private ComponentBase component;
        /// <summary>
        /// Keyed by program Isn; GetProgram adds to it and RemoveProgram closes and removes.
        /// </summary>
        internal MRUList<int, Program> loadedPrograms = new MRUList<int, Program>();

        public ProgramFactory(ComponentBase component)
        {
            this.component = component;
        }

        public Program GetProgram(int prgIsn)
        {
            bool createdProgram = false;

            return GetProgram(prgIsn, ref createdProgram);
        }

        public Program GetProgramIfExist(int prgIsn)
        {
            if (loadedPrograms.ContainsKey(prgIsn))
                return loadedPrograms[prgIsn];

            return null;
        }

        public Program GetProgram(int prgIsn, ref bool createdProgram)
        {
            // createdProgram is true only when this call built the Program; callers use it to
            // avoid loading a freshly constructed program again.
            createdProgram = false;
            if (!loadedPrograms.ContainsKey(prgIsn))
            {
                loadedPrograms.Add(prgIsn, this.CreateProgram(prgIsn));
                createdProgram = true;
            }

            return loadedPrograms[prgIsn];
        }

        private Program CreateProgram(int prgIsn)
        {
            TaskPath path = new TaskPath();
            // The header is looked up by Isn in the programs repository and becomes the only
            // element of the root path.
            TaskHeader taskHeader = component.ProgramsRepository.DataElementCollection.ByIsn(prgIsn) as TaskHeader;
            path.Add(taskHeader);

            StudioDllWrapper.Instance.PushCtlIndex(component.ComponentGlobalIsn);
            TaskId taskId = new TaskId(taskHeader, component.ComponentGlobalIsn);
            Program prg = new Program(component, taskId, path);
            StudioDllWrapper.Instance.PopCtlIndex();

            return prg;
        }

        public void RemoveProgram(int prgIsn)
        {
            Program prg = GetProgramIfExist(prgIsn);

            if (prg != null)
            {
                // The Program is closed before it leaves the list; an Isn that is not loaded is
                // ignored.
                prg.Close();
                loadedPrograms.Remove(prgIsn);
            }
        }
    }
}
