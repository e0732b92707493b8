// Stands in for Fennoza's web service (GET pnl/fennoza/ws_*): ASP.NET Core minimal API,
// state in memory, seeded from data.json.
using System.Text.Json;

namespace Fennoza.Backend;

public class Usuario
{
    public string usuario { get; set; } public string clave { get; set; } public string client { get; set; }
    public string perfil { get; set; } public string logo { get; set; } public string color { get; set; }
    public string nombre { get; set; } public string socio { get; set; } public string sede { get; set; }
}

public class Visita
{
    public string usuario { get; set; } public string client { get; set; } public string hora { get; set; }
    public string socio { get; set; } public string nombre { get; set; } public string direccion { get; set; }
    public string incidencia { get; set; } public string practica { get; set; } public string status { get; set; }
    public List<Medicion> mediciones { get; set; } = new();
}

public class Medicion
{
    public string medicion { get; set; } public string medicion_descripcion { get; set; }
    public string valor { get; set; } public string observaciones { get; set; }
}

public class Llamada
{
    public int idvideollamada { get; set; } public string cliente { get; set; }
    public string usuario { get; set; } public string sede { get; set; } public string socio { get; set; }
    public string ayn { get; set; } public string token { get; set; } public DateTime fecha { get; set; } public int status { get; set; }
}

public class Store
{
    public List<Usuario> usuarios { get; set; } = new();
    public List<Visita> visitas { get; set; } = new();
    public List<Llamada> llamadas { get; set; } = new();

    public static Store Load(string path)
    {
        var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
        store.llamadas ??= new List<Llamada>();
        return store;
    }
}

public static class WebService
{
    public static WebApplication Build(string[] args, Store store)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();

        string Q(HttpRequest r, string key) => r.Query[key].ToString();
        object Msg(int code, string mensaje) => new { status_code = code, mensaje };
        object Req(int id, int status, string token) => new { idllamada = id, status, token, status_code = 200, mensaje = "" };
        object ReqOf(Llamada l) => l == null ? Req(0, 0, null) : Req(l.idvideollamada, l.status, l.token);
        Visita Visit(HttpRequest r) => store.visitas.FirstOrDefault(v => v.client == Q(r, "client") && v.incidencia == Q(r, "incidencia"));
        Llamada Open(HttpRequest r) => store.llamadas.LastOrDefault(l => l.cliente == Q(r, "client") && l.usuario == Q(r, "usuario") && l.status > 0);
        Llamada Call(HttpRequest r, string key) => store.llamadas.FirstOrDefault(l => l.cliente == Q(r, "client") && l.idvideollamada.ToString() == Q(r, key));
        void Get(string name, Func<HttpRequest, object> answer) =>
            app.MapGet("/pnl/fennoza/" + name, (HttpRequest r) => { lock (store) return answer(r); });

        Get("ws_login", r =>
        {
            var u = store.usuarios.FirstOrDefault(u => u.usuario == Q(r, "usuario") && u.clave == Q(r, "clave"));
            return u == null ? Results.NotFound() : new { u.usuario, u.client, u.perfil, u.logo, u.color };
        });

        Get("ws_agenda", r => store.visitas
            .Where(v => v.client == Q(r, "client") && v.usuario == Q(r, "usuario"))
            .Select(v => new { v.hora, v.socio, v.nombre, v.direccion, v.incidencia, v.practica, v.status,
                color = v.status == "1" ? "#C8E6C9" : v.status == "2" ? "#FFCDD2" : "#FFFFFF" })
            .ToList());

        Get("ws_practicas_mediciones", r =>
        {
            var v = Visit(r);
            return (v?.mediciones ?? new List<Medicion>())
                .Select(m => new { v.incidencia, m.medicion, m.medicion_descripcion, m.valor, m.observaciones, v.status })
                .ToList();
        });

        Get("ws_practicas_mediciones_update", r =>
        {
            var v = Visit(r);
            var m = v?.mediciones.FirstOrDefault(m => m.medicion == Q(r, "medicion"));
            if (m == null) return Msg(400, "Medicion inexistente");
            if (v.status != "0") return Msg(400, "La visita esta cerrada");
            m.valor = Q(r, "valores");
            m.observaciones = Q(r, "comentarios");
            return Msg(200, "Medicion guardada");
        });

        Get("ws_practicas_mediciones_close", r =>
        {
            var v = Visit(r);
            if (v == null) return Msg(400, "Visita inexistente");
            v.status = Q(r, "status");
            return Msg(200, "ok");
        });

        Get("ws_videollamada_estado", r => ReqOf(Open(r)));

        Get("ws_videollamada_solicitar", r =>
        {
            var u = store.usuarios.FirstOrDefault(u => u.client == Q(r, "client") && u.usuario == Q(r, "usuario"));
            if (u == null) return Msg(400, "Usuario inexistente");
            var l = Open(r);
            if (l == null)
            {
                l = new Llamada { idvideollamada = store.llamadas.Select(x => x.idvideollamada).DefaultIfEmpty().Max() + 1,
                    cliente = u.client, usuario = u.usuario, sede = u.sede, socio = u.socio, ayn = u.nombre, fecha = DateTime.Now, status = 1 };
                store.llamadas.Add(l);
            }
            return ReqOf(l);
        });

        Get("ws_videollamada_cancelar", r =>
        {
            var l = Call(r, "idllamada");
            if (l == null) return Msg(400, "Llamada inexistente");
            l.status = 0;
            return Req(l.idvideollamada, 0, null);
        });

        Get("ws_videollamadas_pendientes", r => store.llamadas
            .Where(l => l.cliente == Q(r, "client") && l.status == 1)
            .OrderBy(l => l.fecha)
            .ToList());

        Get("ws_videollamada_iniciar", r =>
        {
            var l = Call(r, "idvideollamada");
            if (l == null || l.status != 1) return Msg(400, "La llamada ya no esta en espera");
            l.status = 2;
            l.token = Q(r, "token");
            return ReqOf(l);
        });

        return app;
    }
}

public class Program
{
    public static void Main(string[] args) => WebService.Build(args, Store.Load(Path.Combine(AppContext.BaseDirectory, "data.json"))).Run();
}
