/*
 * Drives the app as "medico" through AppRun, one fresh phone and web service per test. Assertions
 * read both the printed screens and the service's Store, so saves and closes are checked where
 * they land.
 */
using Xunit;

namespace Fennoza.Tests
{
    public class AgendaTests
    {
        [Fact]
        public void AgendaOpensAVisitWhoseMeasurementsAreSaved()
        {
            using var run = new AppRun();
            run.Start();
            var agenda = run.SignIn("medico");
            Assert.Contains("Ana Perez", agenda);
            Assert.Contains("Luis Gomez", agenda);

            Assert.Contains("== Mediciones ==", run.Do("tap " + run.N("Ana Perez")));
            // The value and observation entries sit just after the "Presion arterial" label: if
            // the label is numbered 5, the value goes to 6 and the observation to 7.
            run.Do("type " + (run.N("Presion arterial") + 1) + " 120/80", "type " + (run.N("Presion arterial") + 2) + " estable");
            run.Do("tap " + run.N("Guardar"));

            var medicion = run.Store.visitas[0].mediciones[0];
            Assert.Equal(("120/80", "estable"), (medicion.valor, medicion.observaciones));
        }

        /// <summary>
        /// Both closing buttons give the same alert but store different status strings, "1" and
        /// "2".
        /// </summary>
        [Theory]
        [InlineData("Cerrar visita", "1")]
        [InlineData("Paciente internado", "2")]
        public void ClosingAVisitLocksItsMeasurements(string button, string status)
        {
            using var run = new AppRun();
            run.Start();
            run.SignIn("medico");
            run.Do("tap " + run.N("Ana Perez"));

            Assert.Contains("[ALERT] Fennoza: Visita cerrada correctamente", run.Do("tap " + run.N(button)));
            Assert.Equal(status, run.Store.visitas[0].status);
            Assert.Contains("[ALERT] Error: La visita esta cerrada", run.Do("tap " + run.N("Guardar")));

            run.Do("back", "refresh");
            var reopened = run.Do("tap " + run.N("Ana Perez"));
            Assert.Contains("[-] <entry> (Valor Medicion)", reopened);
            // Once the disabled "[-]" entries are removed, no numbered entry may remain, so every
            // field of the closed visit is locked.
            Assert.DoesNotContain("] <entry>", reopened.Replace("[-] <entry>", ""));
        }

        [Fact]
        public void AgendaWithTheWebServiceDownAsksToTryLater()
        {
            using var run = new AppRun();
            run.Start();
            run.SignIn("medico");
            run.Do("tap " + run.N("Ana Perez"));
            // The service address is cut only after the visit is open, so just the later calls
            // fail.
            run.WebServiceDown();

            Assert.Contains("[ALERT] Error: Intentelo mas tarde", run.Do("tap " + run.N("Guardar")));
            Assert.Contains("[ALERT] Error: Error al cerrar la visita, intente nuevamente", run.Do("tap " + run.N("Cerrar visita")));
            Assert.Contains("[ALERT] Error: Intentelo mas tarde", run.Do("back", "refresh"));
        }
    }
}
